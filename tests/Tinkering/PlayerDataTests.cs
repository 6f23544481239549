/*
 * Applies loadouts through the PlayerData singleton on the tinkering scene. It checks the stored
 * slots, the gadget stats, saving to loadout.json, the fallback for locked rarities, and fragment
 * ids.
 */
using System.IO;
using UnityEngine;
using Xunit;
using GadgetType = Loadout.GadgetType;

/// <summary>
/// The player's loadouts applied to the gadgets' stats, on the host's scene.
/// </summary>
public class PlayerDataTests : TinkeringScene
{
	private readonly PlayerData data = PlayerData.GetInstance();

	[Fact]
	public void ALoadoutSetsItsGadgetsSlotsAndStatsAndSaveWritesThem()
	{
		LoadoutData loadout = rocket.Loadouts[1];
		loadout.Slots[0].Part = controller.GetPartData(GadgetType.rocketLauncher, 0, 1);
		// A rarity-1 part in slot 0 sets that slot's rarity and gives the rocket launcher 120
		// damage and a reload time of 3.
		data.SetLoadout(loadout);
		Assert.Same(loadout, data.GetLoadout(GadgetType.rocketLauncher));
		Assert.Equal(1, data.rocketLauncherSlots.slot[0].rarity);
		Assert.Equal((120f, 3f), (Loadout.Stats.rocketLauncher.damage, Loadout.Stats.rocketLauncher.reloadTime));

		try
		{
			// SetLoadout is ignored while customLoadoutApplied is set. The static flag is reset in
			// finally so later tests are not affected.
			Config.customLoadoutApplied = true;
			data.SetLoadout(rocket.Loadouts[0]);
			Assert.Same(loadout, data.GetLoadout(GadgetType.rocketLauncher));
		}
		finally
		{
			Config.customLoadoutApplied = false;
		}

		data.Save();
		Assert.Contains("\"rarity\": 1", File.ReadAllText(Application.persistentDataPath + "/loadout.json"));
	}

	[Fact]
	public void UnlockedLevelsFallBackToCommonAndMeleeAppliesThreeSlots()
	{
		// Rarity 2 is replaced by 0, while the level takes the part's unlocked level of 2.
		data.slots[0].slot[1].rarity = 2;
		controller.GetPartData(GadgetType.rocketLauncher, 1, 0).Level = 2;
		data.SetLevelsToUnlockedLevels();
		Assert.Equal((0, 2), (data.slots[0].slot[1].rarity, data.slots[0].slot[1].level));

		logs.Clear();
		data.ApplyCurrentLoadout();
		Assert.DoesNotContain(logs, l => l.type == LogType.Error);
		Assert.Equal(100f, Loadout.Stats.melee.damage);

		// Ids print as gadget:slot,rarity, with rarity 1 as Rare and 2 as Legendary.
		Assert.Equal("melee:2,Rare", new PlayerData.FragmentId(GadgetType.melee, 2, 1).ToString());
		Assert.Equal("zapGun:0,Legendary", new PlayerData.FragmentId(GadgetType.zapGun, 0, 2).ToString());
	}
}
