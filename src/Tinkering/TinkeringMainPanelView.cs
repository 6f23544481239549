using TinkeringUI;
using TMPro;
using UnityEngine;

/// <summary>
/// The tinkering screen's first panel: the gadget selector and the gadget selected in it.
/// </summary>
public class TinkeringMainPanelView : Panel
{
	[SerializeField] private TextMeshProUGUI gadgetName = null;
	public Gadget SelectedGadget;

	public void SelectGadget(Gadget gadget)
	{
		SelectedGadget = gadget;
		gadgetName.text = gadget.Data.name;
	}

	/// <summary>
	/// Coming back to the panel updates the gadgets' upgrade badges.
	/// </summary>
	protected override void OnFadeIn()
	{
		GetComponentInChildren<GadgetSelectorView>().Refresh();
	}
}
