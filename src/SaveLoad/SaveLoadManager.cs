using _u;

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
		public LevelRecord level;
	}

	/// <summary>
	/// The level being played: the home being visited, once loaded.
	/// </summary>
	public static LevelRecord active;

	public LevelRecord GetActiveLevelRecord()
	{
		return active;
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
}
