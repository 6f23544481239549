using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One part in the part selector: its name and level, a mark when the slot holds it and the
/// upgrade badge.
/// </summary>
public class LoadoutPartSelectorElement : MonoBehaviour
{
	public Image icon;
	public PartData part;
	[SerializeField] private TextMeshProUGUI label = null;
	[SerializeField] private GameObject held = null;
	[SerializeField] private TinkeringUpgradeNotification upgradeNotification = null;

	public void Refresh(PartData heldPart)
	{
		label.text = part.Record.name + " level " + part.Level;
		held.SetActive(part == heldPart);
		upgradeNotification.gameObject.SetActive(part.ReadyToUpgrade);
	}

	/// <summary>
	/// Tapping the element puts its part in the slot of the loadout panel it is in.
	/// </summary>
	public void Select()
	{
		GetComponentInParent<LoadoutPanelView>().SetPart(part);
		GetComponentInParent<LoadoutPartSelectorArea>().Refresh();
	}
}
