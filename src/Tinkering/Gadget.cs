using System.Collections.Generic;
using System.Linq;

namespace TinkeringUI
{
	/// <summary>
	/// A gadget in the tinkering screen: its definition, its slots with the parts that fit them,
	/// its loadouts and the maximum of each stat bar.
	/// </summary>
	public class Gadget
	{
		public GadgetData Data;
		public List<SlotData> Slots;
		public List<LoadoutData> Loadouts = new List<LoadoutData>();
		public Dictionary<GadgetData.StatType, int> StatMaximums;

		/// <summary>
		/// Counts the parts ready to upgrade: those held in the gadget's loadouts when equippedOnly,
		/// else every part that fits one of its slots.
		/// </summary>
		public int CountReadyToUpgrade(bool equippedOnly)
		{
			IEnumerable<PartData> parts = equippedOnly ? Loadouts.SelectMany(l => l.Slots).Select(s => s.Part) : Slots.SelectMany(s => s.PartData);
			return parts.Distinct().Count(p => p.ReadyToUpgrade);
		}
	}
}
