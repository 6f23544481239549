using System.Collections;
using Quirk.Catalog;
using System.Collections.Generic;
using UnityEngine;
using _u;

/// <summary>
/// Saving and loading of levels and gizmos.
/// </summary>
public class SaveLoadManager : SingleMonoBehaviour<SaveLoadManager>
{
	/// <summary>
	/// The level being played: a home being visited or a level started, once loaded.
	/// </summary>
	public static LevelRecord active;

	public LevelRecord GetActiveLevelRecord()
	{
		return active;
	}

	/// <summary>
	/// The level owners known so far, by ugid.
	/// </summary>
	public readonly Dictionary<int, ArenaOwnerRecord> userRecords = new Dictionary<int, ArenaOwnerRecord>();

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
		active = level;
		Debug.Log("Loading level (game mode " + (int)level.GetGameMode() + ")");
	}

	public class LevelResponse
	{
	}

	public class SingleLevelResponse
	{
		public LevelRecord level;
	}

	/// <summary>
	/// Loads the home with that arena id as the active level; the level is ours when the signed-in
	/// player owns it.
	/// </summary>
	public void LoadHome(int arenaId)
	{
		SingleMonoBehaviour<Server>.instance.GetArenaById(arenaId, response =>
		{
			active = response.level;
			NetworkManager.ownsLevel = active.owner == LoginManager.user.ugid;
		});
	}

	/// <summary>
	/// Takes the blocks in the player's saved gizmos off the build palette.
	/// </summary>
	public IEnumerator LoadGizmoBlocksOnStartupRoutine()
	{
		yield return Server.Send<GizmosResponse>("player/" + LoginManager.user.ugid + "/gizmos", response =>
		{
			foreach (GizmoRecord gizmo in response.gizmos)
				SingleMonoBehaviour<VoxelDataManager>.instance.SubtractBlockQuantities(gizmo.blocks);
		});
	}
}
