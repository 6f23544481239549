using System;

/// <summary>
/// A part's definition: the slot record it fits, its rarity (0 common, 1 rare, 2 legendary) and
/// its levels, each with the cost to reach it, the stats it gives and its bar ratings.
/// </summary>
[Serializable]
public class PartRecord
{
	public int id;
	public int slot;
	public int rarity;
	public string name;
	public Level[] levels;

	[Serializable]
	public class Level
	{
		public int cost;
		public Stats stats = new Stats();
		/// <summary>
		/// One rating per GadgetData.StatType, summed over the slots for the loadout's bars.
		/// </summary>
		public int[] ratings;
	}

	/// <summary>
	/// Loadout.Stats.Apply multiplies most of these over the parts: those default to 1, so a part
	/// that does not set one leaves it as it is, except the effects (fire, hp steal, chain), which
	/// default to none. One projectile and no burst, gap, spread or aim assist unless set.
	/// </summary>
	[Serializable]
	public class Stats
	{
		public float area = 1, size = 1, damage = 1, reloadTime = 1, shotSpeed = 1, shotDuration = 1, shotCount = 1, forceGain = 1;
		public float fireDamage, hpSteal, chainDamage, effectDuration;
		public float projectileCount = 1, burstCount, burstGap, spread;
		public bool aimAssist;
	}
}
