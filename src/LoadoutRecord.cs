/*
 * A serializable saved loadout that pairs a gadget id with part ids. The constructor names it
 * Default and keeps the caller's parts array rather than a copy.
 */
using PartId = System.Int32;
using GadgetId = System.Int32;

[System.Serializable]
public class LoadoutRecord
{
	public int id;
	public int player;
	public string name;
	public int gadget;

	public int[] parts;
	public LoadoutMetadata meta;

	public LoadoutRecord(GadgetId gadgetID, PartId[] _parts)
	{
		parts = _parts;
		gadget = gadgetID;

		name = "Default";

		meta = new LoadoutMetadata();
	}
}
