using System.Collections.Generic;
using System.Linq;

namespace TinkeringUI
{
	/// <summary>
	/// A slot of a loadout and the part it holds.
	/// </summary>
	public class Slot
	{
		public SlotData Data;
		public PartData Part;

		/// <summary>
		/// Counts the parts ready to upgrade: the held part when equippedOnly, else every part that
		/// fits the slot.
		/// </summary>
		public int CountReadyToUpgrade(bool equippedOnly)
		{
			return (equippedOnly ? new List<PartData> { Part } : Data.PartData).Count(p => p.ReadyToUpgrade);
		}
	}
}
