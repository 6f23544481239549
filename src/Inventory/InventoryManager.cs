using System.Collections.Generic;

/// <summary>
/// The player's inventories: the current gadget and gizmo loadouts from the backend and the
/// currencies held.
/// </summary>
public static class InventoryManager
{
	public static LoadoutRecord[] currentGadgetLoadouts = new LoadoutRecord[0];
	public static LoadoutRecord[] currentGizmoLoadouts = new LoadoutRecord[0];
	public static readonly Dictionary<string, int> currency = new Dictionary<string, int>();

	/// <summary>
	/// The blocks every player may build with for free, by block id.
	/// </summary>
	public static readonly Dictionary<string, int> StartingGizmoBlocksDictionary = new Dictionary<string, int> { { "1", 10 }, { "2", 10 } };

	/// <summary>
	/// The player's block counts as the backend last sent them, by block id.
	/// </summary>
	public static readonly Dictionary<string, int> gizmoBlocksCache = new Dictionary<string, int>();

	public static void GetCurrentGadgetLoadoutFromServer(LoadoutRecord[] loadouts)
	{
		currentGadgetLoadouts = loadouts;
	}

	public static void GetCurrentGizmoLoadoutFromServer(LoadoutRecord[] loadouts)
	{
		currentGizmoLoadouts = loadouts;
	}

	/// <summary>
	/// Rebuilds the currency inventory from the player's credits and crystals and the token records.
	/// </summary>
	public static void UpdateInventory(InventoryType type)
	{
		if (type != InventoryType.Currency)
			return;
		currency.Clear();
		currency["credits"] = LoginManager.player.credits;
		currency["crystals"] = LoginManager.player.crystals;
		foreach (TokenRecord record in TokenRecord.all)
			currency["token" + record.type] = record.count;
	}

	/// <summary>
	/// Keeps the player's block counts from the backend's block records.
	/// </summary>
	public static void UpdateGizmoBlocksCache(BlocksResponse.BlockRecord[] blocks)
	{
		gizmoBlocksCache.Clear();
		foreach (BlocksResponse.BlockRecord block in blocks)
			gizmoBlocksCache[block.id] = block.Available;
	}
}
