using System.Collections;
using Quirk.Catalog;

/// <summary>
/// Saving and loading of levels and gizmos.
/// </summary>
public class SaveLoadManager : SingleMonoBehaviour<SaveLoadManager>
{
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
