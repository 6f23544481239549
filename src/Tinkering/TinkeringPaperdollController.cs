using TinkeringUI;
using TMPro;
using UnityEngine;

/// <summary>
/// The character on the tinkering screen: holding the hammer, or the gadget being tinkered with
/// one part per slot.
/// </summary>
public class TinkeringPaperdollController : SingleMonoBehaviour<TinkeringPaperdollController>
{
	[SerializeField] private TextMeshProUGUI held = null;
	[SerializeField] private TextMeshProUGUI[] parts = null;

	public void SetHammer()
	{
		Hold("hammer");
	}

	public void SetGadget(Gadget gadget)
	{
		Hold(gadget.Data.name);
	}

	public void SetGadgetPart(int slot, PartData part)
	{
		parts[slot].text = part.Record.name;
	}

	private void Hold(string item)
	{
		held.text = item;
		foreach (TextMeshProUGUI part in parts)
			part.text = "";
	}
}
