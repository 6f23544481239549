using System.Collections;
using TinkeringUI;
using UnityEngine;

/// <summary>
/// The tinkering screen's panels: the main panel with the gadget selector, the loadout panel and
/// the part upgrade panel over it.
/// </summary>
public class TinkeringView : MonoBehaviour
{
	public TinkeringMainPanelView MainPanel;
	public LoadoutPanelView LoadoutPanel;
	public PartUpgradePanel PartUpgradePanel;

	private void Awake()
	{
		LoadoutPanel.TurnOff();
		PartUpgradePanel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the loadout in the loadout panel and its gadget, with the loadout's parts, on the
	/// paperdoll.
	/// </summary>
	public void OpenLoadoutPanel(LoadoutData loadoutData)
	{
		MainPanel.TurnOff();
		LoadoutPanel.TurnOn();
		LoadoutPanel.Initialize(loadoutData);
		TinkeringPaperdollController paperdoll = SingleMonoBehaviour<TinkeringPaperdollController>.instance;
		paperdoll.SetGadget(loadoutData.Gadget);
		foreach (Slot slot in loadoutData.Slots)
			paperdoll.SetGadgetPart(slot.Data.GetNativeSlotId(), slot.Part);
	}

	/// <summary>
	/// Opens the part selector of a slot of the loadout shown.
	/// </summary>
	public void OpenLoadoutPanel(Slot slot)
	{
		LoadoutPanel.OpenPartSelectorArea(slot);
	}

	public void OpenPartUpgradePanel(PartData part)
	{
		PartUpgradePanel.Open(part);
	}

	public LoadoutSlotSelectorButton GetSlotButtonByIndex(int index)
	{
		return LoadoutPanel.GetSlotButtonByIndex(index);
	}

	public LoadoutPartSelectorElement GetPartSelectorElementByIndex(int index)
	{
		return LoadoutPanel.GetPartSelectorElementByIndex(index);
	}

	/// <summary>
	/// Back from the loadout panel to the main panel, the paperdoll holding the hammer again.
	/// </summary>
	public IEnumerator GoBack()
	{
		MainPanel.TurnOn();
		SingleMonoBehaviour<TinkeringPaperdollController>.instance.SetHammer();
		PartUpgradePanel.gameObject.SetActive(false);
		LoadoutPanel.TurnOff();
		yield break;
	}

	/// <summary>
	/// Goes back to the main panel, then leaves the tinkering screen.
	/// </summary>
	public static IEnumerator FadeToExit()
	{
		TinkeringView view = SingleMonoBehaviour<TinkeringController>.instance.TinkeringView;
		yield return view.GoBack();
		view.gameObject.SetActive(false);
	}
}
