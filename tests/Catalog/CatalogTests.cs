/*
 * Checks how avatar items, body types, dyes and blocks are filled from local JSON on spawned
 * managers and then merged with backend data. SignIn spawns the server and the objects the
 * catalogs depend on, and populates the item and block databases. It spawns LoginManager only
 * after that, so the backend's traits, variants and owned blocks land on databases that are
 * already built. The remaining tests call the managers' update methods directly with hand-built
 * records and read the results back through the static lookups.
 */
using System.Collections.Generic;
using System.Linq;
using Quirk.Catalog;
using UnityEngine;
using Xunit;
using Server = _u.Server;

/// <summary>
/// The avatar item, dye and block catalogs, filled from the stand-in backend after sign-in.
/// </summary>
public class CatalogTests : SceneTest, IClassFixture<GizmoBackendFixture>
{
	/// <summary>
	/// Item 1 has variants 101 and 102, and item 2 has variant 103. The backend's trait 3 and
	/// variant 104 have no entry here, so they are logged as errors.
	/// </summary>
	private const string Items = "{avatarItemData: [{friendlyId: 1, variants: [{friendlyId: '101'}, {friendlyId: '102'}]}, {friendlyId: 2, variants: [{friendlyId: '103'}]}], avatarBodyData: [{id: 1}]}";
	/// <summary>
	/// Only block 1 has a local label, so the "Ramp" label that block 2 shows after sign-in comes
	/// from the backend.
	/// </summary>
	private const string Blocks = "{voxelMetaData: [{FriendlyId: '1', label: 'Cube'}, {FriendlyId: '2'}, {FriendlyId: '3'}, {FriendlyId: '4'}],"
		+ " blockGroupData: [{FriendlyId: '1', label: 'Basics'}, {FriendlyId: '2', label: 'Machines'}]}";

	public CatalogTests(GizmoBackendFixture fixture)
	{
		// The game and catalog endpoints share one base URL on the shared fixture's backend.
		Server.auth = fixture.backend.Url + "auth/v0/";
		Server.game = Server.catalog = fixture.backend.Url + "game/v0/";
		BellaRen.lorrenHeaders.Clear();
		// Static login state is reset so each test's sign-in starts from the beginning.
		LoginManager.playerIsLoaded = LoginManager.isLoggedInAndIsSceneLoaded = false;
	}

	private static VoxelDataManager SpawnBlocks(string values = Blocks)
	{
		var blocks = StandIn.Spawn<VoxelDataManager>("Blocks", values);
		// GetItem, GetGroup and the other static lookups read the databases built here from the
		// spawned JSON.
		VoxelDataManager.PopulateItemDB();
		VoxelDataManager.PopulateGroupDB();
		return blocks;
	}

	private (AvatarItemManager, VoxelDataManager) SignIn()
	{
		StandIn.Spawn<Server>("Server");
		StandIn.Spawn<MarketplaceController>("Marketplace");
		StandIn.Spawn<SaveLoadManager>("SaveLoad");
		StandIn.Spawn<BuildPaletteController>("Palette");
		var items = StandIn.Spawn<AvatarItemManager>("Items", Items);
		AvatarItemManager.PopulateItemDB();
		VoxelDataManager blocks = SpawnBlocks();
		// LoginManager comes last so that sign-in fills catalogs that are already populated.
		StandIn.Spawn<LoginManager>("Login");
		Assert.True(StandIn.Until(() => items.IsInitialized && blocks.IsInitialized, 20));
		return (items, blocks);
	}

	/// <summary>
	/// Only the id and the availability are set; every other field keeps its default.
	/// </summary>
	private static BlocksResponse.BlockRecord Record(string id, int available = 0) => new BlocksResponse.BlockRecord { id = id, Available = available };

	[Fact]
	public void AfterSignInTheBackendsTraitsAndVariantsSetTheItemsLevelsAndSortOrder()
	{
		SignIn();
		AvatarItemData first = AvatarItemManager.GetItem(1), second = AvatarItemManager.GetItemByVariantId("103");
		// Variant 102 overrides trait 1; variant 103 keeps trait 2's unlock level 2, and a grant of 0 is stored as 999.
		Assert.Equal((3, 4, 2), (first.unlockLevel, first.grantLevel, first.sortOrder));
		Assert.Equal((2, 999, 1), (second.unlockLevel, second.grantLevel, second.sortOrder));
		Assert.Contains(logs, l => l.type == LogType.Error && l.message.Contains("Trait data on server has no local data! <3>"));
		Assert.Contains(logs, l => l.type == LogType.Error && l.message.Contains("Variant data on server has no local data! <104>"));
	}

	[Fact]
	public void LookupsFallBackToThePartsDefaultAndARepeatedVariantKeepsItsFirstItem()
	{
		StandIn.Spawn<AvatarItemManager>("Items", "{avatarItemData: [{friendlyId: 1, variants: [{friendlyId: '101'}]}, {friendlyId: 3, variants: [{friendlyId: '104'}, {friendlyId: '101'}]}], avatarBodyData: [{id: 2}]}");
		AvatarItemManager.PopulateItemDB();
		AvatarItemManager.PopulateBodyTypeDB();
		// An unknown hat id falls back to item 3, the hat default in this JSON. Feet has no
		// default, so it gives null.
		Assert.Equal(3, AvatarItemManager.GetItemOrDefault(DollParts.Hat, 999999).friendlyId);
		Assert.Equal(1, AvatarItemManager.GetItemOrDefault(DollParts.Hat, 1).friendlyId);
		Assert.Null(AvatarItemManager.GetItemOrDefault(DollParts.Feet, 999999));
		// Variant 101 is listed under both items 1 and 3, and the lookup returns item 1, the first
		// one listed.
		Assert.Equal(1, AvatarItemManager.GetItemByVariantId("101").friendlyId);
		Assert.Equal(2, AvatarItemManager.GetBodyType(2).id);
		// Body types are found by id, and this JSON has only id 2.
		Assert.Null(AvatarItemManager.GetBodyType(1));
		Assert.Equal((1, 3), (DyeItemData.GetDefaultHairId(), DyeItemData.GetDefaultSkinId()));
	}

	[Fact]
	public void DyesComeFromTheirAssetsAndAnUnknownIdGivesDye1()
	{
		// Dyes come back in request order, and the unknown id 999 becomes dye 1.
		Assert.Equal(new[] { 2, 1 }, DyeItemManager.GetItems(new[] { 2, 999 }).Select(d => d.friendlyId));
		Assert.Equal(new[] { DyeTag.skin }, DyeItemManager.GetItem(3).tags);
	}

	[Fact]
	public void AfterSignInThePlayersBlocksAreTheStartingOnesPlusTheOwnedOnesLessThoseInSavedGizmos()
	{
		SignIn();
		// Starting 10 + owned 10 - 4 in the gizmo cubes; starting 10 + owned 5 ramps; the others not available.
		Assert.Equal(new[] { ("1", 16, "Cube"), ("2", 15, "Ramp") }, VoxelDataManager.GetAvailableGizmoItems().Select(b => (b.FriendlyId, b.quantity, b.label)));
		// The palette shows 20 cubes, not 16: starting 10 plus owned 10, before the 4 used in
		// saved gizmos are taken away.
		Assert.Equal("Cube x20\nRamp x15", BuildPaletteController.instance.info.text);
	}

	[Fact]
	public void ServerBlocksSetLevelsAndADescriptionFallsBackToTheGroups()
	{
		VoxelDataManager blocks = SpawnBlocks();
		var group = Record("2");
		group.content = new BlocksResponse.BlockRecord.Content { en = new BlocksResponse.BlockRecord.Text { desc = "Moves" } };
		group.ff_unlock = 3;
		// Group 2 gets a description and unlock level 3 from the server.
		blocks.UpdateBlockGroups(new[] { group });
		BlocksResponse.BlockRecord own = Record("3"), plain = Record("4");
		own.content = new BlocksResponse.BlockRecord.Content { en = new BlocksResponse.BlockRecord.Text { title = "Wheel", desc = "Rolls" } };
		plain.content = new BlocksResponse.BlockRecord.Content { en = new BlocksResponse.BlockRecord.Text { title = "Spring", desc = "" } };
		plain.group = own.group = "2";
		plain.ff_grant = 4;
		// Block 9 has no local data, and it is logged as an error.
		blocks.UpdateBlocks(new[] { own, plain, Record("9") });
		// Block 3 keeps its own description. Block 4's description is empty, so it falls back to
		// the description of group 2.
		Assert.Equal(("Rolls", "Moves"), (VoxelDataManager.GetItem("3").description, VoxelDataManager.GetItem("4").description));
		// Block 4 takes its grant of 4 from the server. With no unlock level given it reads 999,
		// and with no quantity set it reads -1.
		Assert.Equal((999, 4, -1), (VoxelDataManager.GetItem("4").unlockLevel, VoxelDataManager.GetItem("4").grantLevel, VoxelDataManager.GetItem("4").quantity));
		Assert.Equal(3, VoxelDataManager.GetGroup("2").unlockLevel);
		Assert.Contains(logs, l => l.type == LogType.Error && l.message.Contains("<9>"));
	}

	[Fact]
	public void QuantitiesAreSetAddedAndSubtractedAndOnlyTheAvailableAreListed()
	{
		VoxelDataManager blocks = SpawnBlocks();
		// Setting quantities alone leaves a block unowned; the next call passes true, and that
		// call marks the block owned.
		blocks.UpdateBlockQuantities(new Dictionary<string, int> { ["1"] = 10, ["3"] = 7 });
		Assert.False(VoxelDataManager.GetItem("1").owned);
		blocks.UpdateBlockQuantities(new Dictionary<string, int> { ["2"] = -1 }, true);
		Assert.True(VoxelDataManager.GetItem("2").owned);

		// Additive: a starting block adds to what it has, any other block starts again from 0.
		blocks.UpdateOwnedBlocks(new[] { Record("1", 5), Record("3", 5), Record("4", -1) }, true);
		Assert.Equal((15, 5, true), (VoxelDataManager.GetItem("1").quantity, VoxelDataManager.GetItem("3").quantity, VoxelDataManager.GetItem("4").owned));
		blocks.UpdateOwnedBlocks(new[] { Record("1", 2) });
		Assert.Equal(2, VoxelDataManager.GetItem("1").quantity);

		blocks.AddBlockQuantities(new Dictionary<string, int> { ["2"] = 3 });
		blocks.SubtractBlockQuantities(new Dictionary<string, int> { ["3"] = 6 });
		// Subtracting 6 from block 3 takes it out of the list, while blocks 1, 2 and 4 remain.
		Assert.Equal(new[] { "1", "2", "4" }, VoxelDataManager.GetAvailableGizmoItems().Select(b => b.FriendlyId));
		// Added to a block left unavailable (-1), the grant counts from 0.
		Assert.Equal(3, VoxelDataManager.GetItem("2").quantity);
	}

	[Fact]
	public void UnlockedBlocksCountOnlyLevelsStrictlyBetween1AndTheLevel()
	{
		VoxelDataManager blocks = SpawnBlocks("{voxelMetaData: [{FriendlyId: '1', unlockLevel: 1}, {FriendlyId: '2', unlockLevel: 2}, {FriendlyId: '3', unlockLevel: 5}, {FriendlyId: '4', unlockLevel: 999}], blockGroupData: []}");
		// Only levels above 1 and below the argument count. Level 2 counts none, level 5 counts
		// block 2, and level 6 counts blocks 2 and 3. Blocks at 1 or 999 never count here.
		Assert.Equal((0, 1, 2), (blocks.GetUnlockedBlockCount(2), blocks.GetUnlockedBlockCount(5), blocks.GetUnlockedBlockCount(6)));
	}
}
