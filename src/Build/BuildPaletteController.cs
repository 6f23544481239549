using System.Collections.Generic;
using System.Linq;
using Quirk.Catalog;
using TMPro;
using UnityEngine;

/// <summary>
/// The build palette: a tab per block group, open from the group's unlock level, and the blocks
/// the player can place with their quantities.
/// </summary>
public class BuildPaletteController : SingleMonoBehaviour<BuildPaletteController>
{
	public BuildPaletteSubGroup subGroupPrefab;
	public Transform subGroups;
	public TextMeshProUGUI info;

	private readonly List<(BlockGroup group, BuildPaletteSubGroup subGroup)> tabs = new List<(BlockGroup, BuildPaletteSubGroup)>();

	/// <summary>
	/// Builds a tab per block group, in the groups' sort order.
	/// </summary>
	public void RefreshGroups()
	{
		foreach (var entry in tabs)
			Destroy(entry.subGroup.gameObject);
		tabs.Clear();
		foreach (BlockGroup group in VoxelDataManager.BlockGroups.OrderBy(g => g.sort))
		{
			BuildPaletteSubGroup subGroup = Instantiate(subGroupPrefab, subGroups);
			subGroup.gameObject.name = BuildPaletteSubGroup.blockSubGroupPrefix + group.FriendlyId;
			subGroup.label.text = group.label;
			tabs.Add((group, subGroup));
		}
	}

	/// <summary>
	/// Opens the tabs of the groups the player's level has unlocked.
	/// </summary>
	public void UpdateTabState()
	{
		foreach (var entry in tabs)
			entry.subGroup.tab.interactable = entry.group.unlockLevel <= LoginManager.player.level;
	}

	/// <summary>
	/// Lists the available blocks, in their sort order, each with its quantity.
	/// </summary>
	public void UpdateInfo()
	{
		info.text = string.Join("\n", VoxelDataManager.GetAvailableGizmoItems().OrderBy(b => b.sort).Select(b => b.label + " x" + b.quantity));
	}
}
