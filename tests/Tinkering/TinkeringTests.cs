/*
 * Drives the tinkering screen of TinkeringScene and checks both the UI and what the backend holds.
 * It covers the gadget selector and its upgrade badge, and the loadout panel's slots, stat bars,
 * saving and leave prompt. It also runs the tutorial's steps. Bars reads each stat bar's fill, and
 * OpenRocketLoadout opens the rocket launcher's second loadout and lets 20 frames pass.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Server = _u.Server;

/// <summary>
/// The gadget selector, the loadout panel and the tinkering tutorial on the host's scene.
/// </summary>
public class TinkeringTests : TinkeringScene
{
	private LoadoutPanelView panel => view.LoadoutPanel;

	private float[] Bars() => panel.LoadoutStatBarParent.GetComponentsInChildren<LoadoutStatBar>().Select(b => b.MeterFill.FillGraphic.fillAmount).ToArray();

	private void OpenRocketLoadout()
	{
		view.OpenLoadoutPanel(rocket.Loadouts[1]);
		StandIn.Frames(20);
	}

	[Fact]
	public void TheSelectorHasOneTogglePerOwnedGadgetTheFirstSelectedWithItsBadge()
	{
		var selector = Object.FindObjectOfType<GadgetSelectorView>(true);
		ExtensionsToggle[] toggles = selector.GetComponentsInChildren<ExtensionsToggle>();
		Assert.Equal(new[] { "rocketLauncher" }, controller.Gadgets.Select(g => g.Data.name));
		Assert.True(toggles.Single().isOn);
		Assert.Same(rocket, view.MainPanel.SelectedGadget);
		Assert.Equal("hammer", Texts(SingleMonoBehaviour<TinkeringPaperdollController>.instance)[0]);
		Assert.NotNull(toggles[0].GetComponentInChildren<TinkeringUpgradeNotification>());

		// With no credits, the badge goes once the selector refreshes.
		LoginManager.player.credits = 0;
		selector.Refresh();
		Assert.Null(toggles[0].GetComponentInChildren<TinkeringUpgradeNotification>());
	}

	[Fact]
	public void TheLoadoutPanelPutsAPartInItsSlotAndSavesItOnTheBackend()
	{
		OpenRocketLoadout();
		Assert.Equal(new[] { "Core", "Frame", "Muzzle", "Magazine" }, panel.ButtonParent.GetComponentsInChildren<LoadoutSlotSelectorButton>().Select(b => b.Label.text));
		Assert.Equal(new[] { 0.25f, 0.25f, 0.25f, 0.25f }, Bars());

		// Turning on slot 0's toggle picks the slot that the part selector then fills. Part 1
		// doubles the first bar to 0.5.
		panel.GetSlotButtonByIndex(0).GetComponent<ExtensionsToggle>().isOn = true;
		panel.GetPartSelectorElementByIndex(1).Select();
		StandIn.Frames(20);
		Assert.Equal(new[] { 0.5f, 0.25f, 0.25f, 0.25f }, Bars());
		Assert.Equal("Nova Core", Texts(SingleMonoBehaviour<TinkeringPaperdollController>.instance)[1]);

		panel.SaveLoadout();
		StandIn.Frame();
		// Saving writes id 5 into the first slot, both locally and on the backend.
		Assert.Equal(new[] { 5, 2, 3, 4 }, rocket.Loadouts[1].Record.parts);
		Assert.Equal(new[] { 5, 2, 3, 4 }, SavedParts());

		ErrorMap refused = null;
		// The backend refuses part 10 in the first slot with a 403.
		Server.instance.PostUpdateLoadout(panel.loadoutData.Record.id, 1, "Mine", new[] { 10, 2, 3, 4 }, new LoadoutMetadata(), null, e => refused = e);
		StandIn.Frame();
		Assert.Equal(403, refused.code);
	}

	[Fact]
	public void LeavingWithChangesAsksAndOnlyYesSaves()
	{
		OpenRocketLoadout();
		LoadoutRecord record = panel.loadoutData.Record;
		// LoadoutChange compares part order too. Reversing the parts counts as a change, reversing
		// them back does not, and SetPart makes one.
		Assert.False(panel.LoadoutChange());
		record.parts = record.parts.Reverse().ToArray();
		Assert.True(panel.LoadoutChange());
		record.parts = record.parts.Reverse().ToArray();
		panel.SetPart(controller.GetPartData(Loadout.GadgetType.rocketLauncher, 0, 1));
		Assert.True(panel.LoadoutChange());

		panel.OnLeave(false);
		Assert.Equal("Save changes to your Loadout before exiting?", Texts(DialogBox.instance)[0]);
		// No returns to the main panel and leaves the backend loadout at its earlier parts.
		DialogBox.instance.No();
		StandIn.Frame();
		Assert.True(view.MainPanel.gameObject.activeInHierarchy && !panel.gameObject.activeSelf);
		Assert.Equal(new[] { 1, 2, 3, 4 }, SavedParts());

		// No leaves the loaded loadout as it was.
		OpenRocketLoadout();
		Assert.False(panel.LoadoutChange());
		Assert.Equal(new[] { 0.25f, 0.25f, 0.25f, 0.25f }, Bars());
		panel.SetPart(controller.GetPartData(Loadout.GadgetType.rocketLauncher, 0, 1));
		panel.OnLeave(false);
		DialogBox.instance.Yes();
		StandIn.Frame();
		Assert.Equal(new[] { 5, 2, 3, 4 }, SavedParts());
		Assert.False(panel.gameObject.activeSelf);

		// Unchanged, leaving to exit asks nothing, leaves the screen and restores the light.
		OpenRocketLoadout();
		Assert.False(panel.LoadoutChange());
		// The light is tinted so the test can see OnLeave(true) set it back to white.
		LightManager.instance.color = Color.yellow;
		panel.OnLeave(true);
		StandIn.Frame();
		Assert.False(view.gameObject.activeSelf);
		Assert.Equal(Color.white, LightManager.instance.color);
	}

	[Fact]
	public void TheTutorialUpgradesAPartOnTheBackendAndFinishRecordsIt()
	{
		var tutorial = Object.FindObjectOfType<TinkeringTutorialController>(true);
		tutorial.Init();
		tutorial.OpenLoadoutPanel();
		StandIn.Frames(2);
		tutorial.OpenPartSelectorArea();
		StandIn.Frames(2);
		tutorial.OpenPartUpgradePanel();
		// UpgradePart raises part 1 to level 1 on the backend, read back through
		// GetPlayersGadgets, and in the panel's first part element.
		tutorial.UpgradePart();
		StandIn.Frames(2);
		GadgetsResponse parts = null;
		Server.instance.GetPlayersGadgets(r => parts = r);
		StandIn.Frame();
		Assert.Equal(1, parts.parts.Single(p => p.id == 1).level);
		Assert.Equal(1, panel.GetPartSelectorElementByIndex(0).part.Level);

		// Finish stores a tinkering mark in the first character's meta, read back from the player
		// record, and hides the tutorial.
		tutorial.Finish();
		StandIn.Frame();
		JObject player = null;
		Server.Send<JObject>("player/" + LoginManager.user.ugid, r => player = r);
		StandIn.Frame();
		Assert.Contains("tinkering", (string)player["characters"][0]["meta"]);
		Assert.False(tutorial.gameObject.activeSelf);
	}
}
