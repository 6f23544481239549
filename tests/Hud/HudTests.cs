/*
 * Spawns HUD pieces one at a time and checks each. These are the rampage counter, which reacts
 * only to the local player's destroyed blocks, and the capsule reward card, which switches between
 * credits and gadget fragments. The tutorial index with its start-match modal and redo on the
 * build tool are also covered. Child and Text look components up by name, inactive ones included.
 */
using System.Linq;
using ObleNor.Authoring;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The rampage counter, the capsule reward card, the tutorial index with its start-match
/// card, and the build tool's redo.
/// </summary>
public class HudTests : SceneTest
{
	/// <summary>
	/// First throws when no component has the name, so a renamed child fails the test at the
	/// lookup.
	/// </summary>
	private static T Child<T>(Component root, string name) where T : Component =>
		root.GetComponentsInChildren<T>(true).First(c => c.name == name);

	private static string Text(Component root, string name) => Child<TextMeshProUGUI>(root, name).text;

	[Fact]
	public void OnlyTheLocalPlayersDestroyedBlocksShowAndRunTheCounter()
	{
		// The static onBlockDestroyed handler is cleared, so subscribers left by earlier tests
		// don't also count blocks.
		MiniGame.Rampage.onBlockDestroyed = null;
		var local = StandIn.Spawn<PlayerCharacter>("Me");
		var other = StandIn.Spawn<PlayerCharacter>("Other");
		var rampage = StandIn.Spawn<MiniGame.Rampage>("Rampage");
		AccumulatorRampageElement element = StandIn.Spawn<HUDController>("HUD").AccumulatorRampageElement;
		StandIn.Frame();
		Assert.False(element.gameObject.activeSelf);

		// A block destroyed by the other player leaves the element hidden. The local player's
		// block shows it, with the count and the word blocks on separate labels.
		rampage.BlockDestroyed(other);
		Assert.False(element.gameObject.activeSelf);
		rampage.BlockDestroyed(local);
		Assert.True(element.gameObject.activeSelf);
		Assert.Equal(("1\n", "\nblocks"), (Text(element, "blocksDestroyedValueHitLabel"), Text(element, "blocksDestroyedHitLabel")));
		Assert.Equal(1, element.BlocksDestroyedAccumulatorCounter.count);

		rampage.BlockDestroyed(other);
		rampage.BlockDestroyed(local);
		Assert.Equal("2\n", Text(element, "blocksDestroyedValueHitLabel"));
		Assert.Equal(2, element.BlocksDestroyedAccumulatorCounter.count);

		// Setting the hit label directly empties the value label and puts the given text in the
		// other one.
		element.SetBlocksDestroyedHitLabel("12");
		Assert.Equal(("", "12"), (Text(element, "blocksDestroyedValueHitLabel"), Text(element, "blocksDestroyedHitLabel")));
	}

	[Fact]
	public void TheCardShowsCreditsOrAGadgetsFragmentsAndHidesBothObjects()
	{
		StandIn.Spawn<CapsulePresentation>("Presentation", null, StandIn.Spawn<MobileScreenSpace>("Screen").transform);
		CapsuleRewardsView card = CapsuleRewardsView.instance;

		card.CreateCreditsRewardsElements(250);
		Assert.Equal(("CREDITS", "250"), (Text(card, "rewardsHeaderText"), Text(card, "Text")));
		Assert.True(Child<Transform>(card, "creditsGameObject").gameObject.activeSelf);
		Assert.False(Child<Transform>(card, "fragmentsGameObject").gameObject.activeSelf);

		card.CreateFragmentsRewardsElements(Loadout.GadgetType.potatoGun);
		Assert.Equal(("POTATO GUN", "Fragments"), (Text(card, "rewardsHeaderText"), Text(card, "rewardsSubtitleText")));
		Assert.True(Child<Transform>(card, "fragmentsGameObject").gameObject.activeSelf);
		Assert.False(Child<Transform>(card, "creditsGameObject").gameObject.activeSelf);
		// With the header blanked, a second call for the same gadget leaves it blank, so only a
		// different gadget rewrites the header. Melee is shown as HAMMER.
		Child<TextMeshProUGUI>(card, "rewardsHeaderText").text = "";
		card.CreateFragmentsRewardsElements(Loadout.GadgetType.potatoGun);
		Assert.Equal("", Text(card, "rewardsHeaderText"));
		card.CreateFragmentsRewardsElements(Loadout.GadgetType.melee);
		Assert.Equal("HAMMER", Text(card, "rewardsHeaderText"));

		card.ShowCapsuleRewardPopupCard(false);
		Assert.False(card.gameObject.activeSelf);
		Assert.False(Child<Transform>(card, "creditsGameObject").gameObject.activeSelf);
	}

	private TutorialIndexController OpenIndex()
	{
		StandIn.Spawn<SaveLoadManager>("SaveLoad");
		// Descriptions are indexed by game mode, so the Building level's mode reads as the second
		// entry, Time Trial.
		StandIn.Spawn<ScoreManager>("Score", "{ \"gameModeDescriptions\": [ \"Playground\", \"Time Trial\", \"Rampage\" ] }");
		StandIn.Spawn<UIManager>("UI");
		var index = StandIn.Spawn<TutorialIndexController>("Index");
		// The modal is opened before Push, and the test expects it to be closed once the index
		// shows.
		index.Pop();
		index.OpenStartMatchModal();
		index.Push();
		return index;
	}

	[Fact]
	public void OpeningTheIndexListsTheLevelsAndATapShowsModeNameAndAuthor()
	{
		TutorialIndexController index = OpenIndex();
		Assert.False(index.startMatchModal.gameObject.activeSelf);
		Assert.Equal(new[] { "Basics", "Building", "Rampage" }, index.gridView.transform.Cast<Transform>().Select(t => t.name));

		Child<MenuElement>(index, "Building").OnPointerClick();
		Assert.True(index.startMatchModal.gameObject.activeSelf);
		Assert.Equal(("Time Trial", "Building", "Ava"), (Text(index, "gameTypeLabel"), Text(index, "levelName"), Text(index, "levelAuthor")));
	}

	[Fact]
	public void TheCardNamesAnUnknownAuthorAnonymousAndItsButtonsCallBack()
	{
		TutorialIndexController index = OpenIndex();
		MenuElement rampage = Child<MenuElement>(index, "Rampage");
		rampage.OnPointerClick();
		Assert.Equal("Anonymous", Text(index, "levelAuthor"));
		index.startMatchModal.Close();
		Assert.False(index.startMatchModal.gameObject.activeSelf);
		rampage.OnPointerClick();
		// Submit hides the index and makes the clicked element's level the active one in
		// SaveLoadManager.
		index.startMatchModal.Submit();
		Assert.False(index.gameObject.activeSelf);
		Assert.Same(rampage.activated, SaveLoadManager.active);

		// With no level attached, Setup still fills the mode label and logs an error. Submit and
		// Close must then go through without throwing.
		rampage.activated = null;
		index.startMatchModal.Setup(rampage, null, null);
		Assert.Equal("Rampage", Text(index, "gameTypeLabel"));
		Assert.Contains(logs, l => l.type == LogType.Error && l.message == "No level data!");
		index.startMatchModal.Submit();
		index.startMatchModal.Close();
	}

	[Fact]
	public void RedoRedoesTheLastUndoneActionCountsItAndPlaysItsSound()
	{
		StandIn.Spawn<SelectionStateManager>("Selection");
		var redo = StandIn.Spawn<BuildToolActionRedo>("Redo", null, StandIn.Spawn<MobileBuildToolController>("BuildTool").transform);
		int blocks = 0;
		// One action done and undone leaves blocks at 0, so the redo below has exactly one action
		// to replay.
		UndoStack.Do(() => blocks++, () => blocks--);
		UndoStack.Undo();

		MobileBuildToolController.instance.redoAction.OnPointerUp();
		Assert.Equal((1, 1), (blocks, SelectionStateManager.instance.redos));
		Assert.Contains(logs, l => l.message.StartsWith("MasterAudio: redo"));

		logs.Clear();
		// A second redo, with nothing left undone, changes no count and plays no sound.
		redo.OnPointerUp();
		Assert.Equal((1, 1), (blocks, SelectionStateManager.instance.redos));
		Assert.Empty(logs);
	}
}
