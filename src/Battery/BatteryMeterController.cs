using System.Linq;
using UnityEngine;

/// <summary>
/// Draws the meters of a battery view, each in the state of its charge: charged meters NotFull (Full
/// once every charge is in), the next one Recharging, the rest Empty.
/// </summary>
public class BatteryMeterController : MonoBehaviour
{
	[SerializeField] private BatteryMeterStateSettings[] batteryMeterStateSettings =
	{
		new BatteryMeterStateSettings { BatteryMeterStateType = BatteryMeterState.Empty },
		new BatteryMeterStateSettings { BatteryMeterStateType = BatteryMeterState.Recharging, HasImage = true, HasGradient = true,
			PrimaryGradientColor = new Color(1f, 0.5f, 0f, 1f), SecondaryGradientColor = Color.yellow },
		new BatteryMeterStateSettings { BatteryMeterStateType = BatteryMeterState.NotFull, HasImage = true, HasGradient = true,
			PrimaryGradientColor = new Color(0f, 0.6f, 0.2f, 1f), SecondaryGradientColor = new Color(0.4f, 1f, 0.4f, 1f) },
		new BatteryMeterStateSettings { BatteryMeterStateType = BatteryMeterState.Full, HasImage = true, HasGradient = true,
			PrimaryGradientColor = new Color(0f, 0.6f, 1f, 1f), SecondaryGradientColor = new Color(0.4f, 1f, 1f, 1f) },
	};

	private BatteryView batteryView = null;

	public void UpdateBatteyMeters(BatteryView view, int charges, int maxCharges)
	{
		batteryView = view;
		for (int i = 0; i < view.BatteryMeters.Length; i++)
		{
			BatteryMeterState state = i < charges ? (charges >= maxCharges ? BatteryMeterState.Full : BatteryMeterState.NotFull)
				: i == charges ? BatteryMeterState.Recharging : BatteryMeterState.Empty;
			view.BatteryMeters[i].UpdateBatteryMeterSettings(Settings(state));
		}
	}

	/// <summary>
	/// Empties the meters last drawn.
	/// </summary>
	public void ResetBatteryMeters()
	{
		if (batteryView != null)
			batteryView.BatteryMeters.ForEach(meter => meter.UpdateBatteryMeterSettings(Settings(BatteryMeterState.Empty)));
	}

	private BatteryMeterStateSettings Settings(BatteryMeterState state)
	{
		return batteryMeterStateSettings.First(settings => settings.BatteryMeterStateTypeID == (int)state);
	}
}
