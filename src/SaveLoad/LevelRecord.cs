/// <summary>
/// A level (arena) as the backend and the shipped tutorial data describe it. A home's id is negative.
/// </summary>
[System.Serializable]
public class LevelRecord
{
	public int id;
	public string name;
	public int owner;
	public string[] tags;
	public int plays;
	public long created;
	public GameMode gameMode;

	public GameMode GetGameMode()
	{
		return gameMode;
	}
}
