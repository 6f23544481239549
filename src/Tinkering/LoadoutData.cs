using System.Collections.Generic;

/// <summary>
/// One loadout of a gadget: its record and one slot per gadget slot with the part it holds. The
/// gadget's default loadout is not shown in the tinkering screen; the player's are.
/// </summary>
public class LoadoutData
{
	public TinkeringUI.Gadget Gadget;
	public List<TinkeringUI.Slot> Slots;
	public LoadoutRecord Record;
	public bool ShowInTinkeringScreen;

	public string Name => Record.name;
}
