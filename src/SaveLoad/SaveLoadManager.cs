using System.Collections;
using Quirk.Catalog;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saving and loading of levels and gizmos.
/// </summary>
public class SaveLoadManager : SingleMonoBehaviour<SaveLoadManager>
{
	/// <summary>
	/// The level owners known so far, by ugid.
	/// </summary>
	public readonly Dictionary<int, ArenaOwnerRecord> userRecords = new Dictionary<int, ArenaOwnerRecord>();

	/// <summary>
	/// The level being played.
	/// </summary>
	public LevelRecord activeLevel;

	/// <summary>
	/// The owner's record, or null when the owner is not known.
	/// </summary>
	public ArenaOwnerRecord GetUserRecord(int userID)
	{
		userRecords.TryGetValue(userID, out ArenaOwnerRecord record);
		return record;
	}

	/// <summary>
	/// Starts the level: it becomes the one being played.
	/// </summary>
	public void LoadLevel(LevelRecord level)
	{
		activeLevel = level;
		Debug.Log("Loading level (game mode " + (int)level.GetGameMode() + ")");
	}

	public class LevelResponse
	{
	}

	public class SingleLevelResponse
	{
	}

	/// <summary>
	/// Takes the blocks in the player's saved gizmos off the build palette.
	/// </summary>
	public IEnumerator LoadGizmoBlocksOnStartupRoutine()
	{
		yield return _u.Server.Send<GizmosResponse>("player/" + LoginManager.user.ugid + "/gizmos", response =>
		{
			foreach (GizmoRecord gizmo in response.gizmos)
				SingleMonoBehaviour<VoxelDataManager>.instance.SubtractBlockQuantities(gizmo.blocks);
		});
	}
}
