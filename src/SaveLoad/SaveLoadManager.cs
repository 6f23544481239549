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
}
