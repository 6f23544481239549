using TMPro;
using UnityEngine;

/// <summary>
/// Asks the player to confirm a battery recharge: type 1 buys one charge, type 2 fills the battery.
/// </summary>
public class BatteryConfirmationController : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI	messageText	= null;
	[SerializeField] private TextMeshProUGUI	priceText	= null;

	private	int	type	= 1;
	private	int	cost	= BatteryMenuController.rechargePricePartial;

	public void Configure(int rechargeType)
	{
		type = rechargeType;
		cost = type == 2 ? BatteryMenuController.rechargePriceFull : BatteryMenuController.rechargePricePartial;
		messageText.SetText(type == 2 ? "recharge your whole battery?" : "recharge one battery charge?");
		priceText.SetText(cost.ToString());
	}

	public void Activate()
	{
		gameObject.SetActive(true);
	}

	public void Deactivate()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// The confirm button's handler.
	/// </summary>
	public void ConfirmRecharge()
	{
		SingleWindow<BatteryMenuController>.instance.DoRecharge(type, cost);
		Deactivate();
	}
}
