/*
 * Wraps a slot record with its English label and an empty part list, and maps the record id to one
 * of four slot positions.
 */
using System.Collections.Generic;
using static Loadout.Slots;

public class SlotData
{
	public SlotRecord Record;

	public readonly string Name;
	public List<PartData> PartData;

	public Loadout.GadgetType gadgetType => Record.gadgetType;

	public int GetNativeSlotId()
	{
		int id = Record.id;
		// Ids 1 to 15 cycle through positions 0 to 3, so 6 gives 1 and 15 gives 2. Any other id,
		// including 16, logs an error and returns 0.
		switch (id)
		{
			case 1:
			case 5:
			case 9:
			case 13:
				return 0;
			case 2:
			case 6:
			case 10:
			case 14:
				return 1;
			case 3:
			case 7:
			case 11:
			case 15:
				return 2;
			case 4:
			case 8:
			case 12:
				return 3;
			default:
				UnityEngine.Debug.LogError("Invalid slot id: " + id);
				return 0;
		}
	}

	public SlotData(SlotRecord record)
	{
		Record = record;
		Name = Record.content.en.Label;
		PartData = new List<PartData>();
	}
}
