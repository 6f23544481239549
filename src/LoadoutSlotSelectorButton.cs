/*
 * Button for one loadout slot: Initialize stores the slot and panel and shows the slot name, and
 * the upgrade badge shows while the slot's ready-to-upgrade count is above zero.
 */
using TinkeringUI;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LoadoutSlotSelectorButton : MonoBehaviour
{
	public TextMeshProUGUI Label;
	[SerializeField]
	private TinkeringUpgradeNotification upgradeNotification = null;
	
	public Slot Slot;

	private LoadoutPanelView view;

	public void Initialize(Slot _slot, LoadoutPanelView _view)
	{
		Slot = _slot;
		Label.text = Slot.Data.Name;
		view = _view;
		RefreshNotification();
	}

	public void RefreshNotification()
	{
		upgradeNotification.gameObject.SetActive(Slot.CountReadyToUpgrade(false) > 0);
	}

	public void ForceHideNotification()
	{
		upgradeNotification.gameObject.SetActive(false);
	}
}
