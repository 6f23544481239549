/*
 * Holds weapon gameplay stats and the saved slot layout. Four shared Stats instances, one per
 * weapon kind, are built from the player's saved slots, and GetConfig maps a gadget type or weapon
 * id to one of them. Apply overwrites an instance's values from four part records in the order
 * core, default, muzzle and magazine. Most values are products of the four multipliers, and a few
 * come from a single part.
 */
using Newtonsoft.Json;
using UnityEngine.Events;
using PartId = System.Int32;
using RarityName = System.String;

namespace Loadout
{
	public class Stats
	{
		public float damage = 100;
		public float effectDuration;
		public float fireDamagePerSecond;

		public float area = 1;
		public int projectileCount = 1;
		public float shotSpeed = 30f;
		public int burstCount;
		public int shotCount = 10;

		public float shotDuration = 16f;
		public float burstGap;
		public float reloadTime = 1f;

		public float hpSteal;
		public float size = 1;
		public float chainDamageGain;
		public bool  aimAssist;
		public float spread;

		/// <summary>
		/// Static initialization calls PlayerData.GetInstance() the first time Stats is used. These
		/// instances are shared, so an Apply on one changes what every GetConfig caller sees.
		/// </summary>
		public static Stats rocketLauncher = new Stats(PlayerData.GetInstance().rocketLauncherSlots);
		public static Stats potatoGun      = new Stats(PlayerData.GetInstance().potatoGunSlots);
		public static Stats zapGun         = new Stats(PlayerData.GetInstance().zapGunSlots);
		public static Stats melee          = new Stats(PlayerData.GetInstance().meleeSlots);
		public float      explosionForce   = 1500f;
		public float      forceGain        = 1f;

		public Slots slots;

		public Stats(Slots _slots) { slots = _slots; }

		public static Stats GetConfig(GadgetType type)
		{
			switch (type)
			{
				case GadgetType.melee:
					return melee;
				case GadgetType.rocketLauncher:
					return rocketLauncher;
				case GadgetType.potatoGun:
					return potatoGun;
				// Any gadget type other than melee, rocket launcher or potato gun gets the zap gun
				// stats.
				default:
					return zapGun;
			}
		}
		public static Stats GetConfig(WeaponId type)
		{
			switch (type)
			{
				case WeaponId.melee:
					return melee;
				// The bazooka id maps to the rocket launcher stats, and unmatched ids fall through
				// to zapGun below.
				case WeaponId.bazooka:
					return rocketLauncher;
				case WeaponId.potatoGun:
					return potatoGun;
			}
			return zapGun;
		}

		/// <summary>
		/// stats needs at least four entries, and entries past index 3 are ignored. For example,
		/// damage multipliers of 1.2, 1, 1.5 and 1 give damage 1.8, which replaces the default of
		/// 100.
		/// </summary>
		public void Apply(GadgetType type, PartRecord.Stats[] stats)
		{
			var core      = stats[0];
			var def       = stats[1];
			var muzzle    = stats[2];
			var magazine  = stats[3];
			area          = core.area          * def.area          * muzzle.area          * magazine.area;
			size          = core.size          * def.size          * muzzle.size          * magazine.size;
			damage        = core.damage        * def.damage        * muzzle.damage        * magazine.damage;
			reloadTime    = def.reloadTime     * magazine.reloadTime * muzzle.reloadTime   * core.reloadTime;
			// Rocket launcher and potato gun reloads are tripled, so a product of 0.5 becomes 1.5.
			if (type != GadgetType.zapGun && type != GadgetType.melee) reloadTime *= 3;
			fireDamagePerSecond = core.fireDamage * def.fireDamage * muzzle.fireDamage * magazine.fireDamage;
			effectDuration      = core.effectDuration;
			// The multipliers scale a base of 30, so 1, 1.2, 1 and 1 give a shot speed of 36.
			shotSpeed       = 30 * core.shotSpeed      * def.shotSpeed      * muzzle.shotSpeed      * magazine.shotSpeed;
			projectileCount = BellaRen.RoundToInt(def.projectileCount);
			burstCount      = BellaRen.RoundToInt(def.burstCount);
			shotDuration    = core.shotDuration  * def.shotDuration  * muzzle.shotDuration  * magazine.shotDuration;
			hpSteal         = core.hpSteal       * def.hpSteal       * muzzle.hpSteal       * magazine.hpSteal;
			chainDamageGain = core.chainDamage   * def.chainDamage   * muzzle.chainDamage   * magazine.chainDamage;
			// For the zap gun, the default and magazine counts multiply (5 and 2 give 10). Other
			// types round the core count alone.
			shotCount = type == GadgetType.zapGun
				? BellaRen.RoundToInt(def.shotCount * magazine.shotCount)
				: BellaRen.RoundToInt(core.shotCount);
			aimAssist    = core.aimAssist || def.aimAssist || muzzle.aimAssist || magazine.aimAssist;
			burstGap     = def.burstGap;
			spread       = def.spread;
			// forceGain leaves out the magazine multiplier.
			forceGain    = core.forceGain * def.forceGain * muzzle.forceGain;
		}
	}

	[System.Serializable]
	public class Slots
	{
		public const int rarityCount = 3;
		public const int slotCount   = 4;

		/// <summary>
		/// Four slots to match slotCount, and each starts at rarity 0 and level 0.
		/// </summary>
		public Slot[] slot = new Slot[] { new Slot(), new Slot(), new Slot(), new Slot() };

		[System.Serializable]
		public class Slot
		{
			public byte rarity;
			public byte level;
		}
	}
}
