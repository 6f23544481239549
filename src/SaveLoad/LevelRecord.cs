/// <summary>
/// A level (arena) as the backend and the shipped tutorial data describe it.
/// </summary>
public class LevelRecord
{
	public GameMode gameMode;

	public GameMode GetGameMode()
	{
		return gameMode;
	}
}
