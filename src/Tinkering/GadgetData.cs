using System;
using SVGImporter;
using UnityEngine;

/// <summary>
/// A gadget's definition, one asset per gadget in Resources/Data/Gadgets: its slots, the parts
/// that fit them and the maximum of each stat bar the loadout panel shows.
/// </summary>
public class GadgetData : ScriptableObject
{
	public enum StatType
	{
		Damage,
		Area,
		Range,
		Reload
	}

	[Serializable]
	public class StatMaximum
	{
		public StatType stat;
		public int max;
	}

	public Loadout.GadgetType gadgetType;
	public SVGAsset MenuIconSVG;
	public SlotRecord[] slots;
	public PartRecord[] parts;
	public StatMaximum[] statMaximums;
}
