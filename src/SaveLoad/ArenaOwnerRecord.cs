/// <summary>
/// The player who made a level: ugid and name.
/// </summary>
[System.Serializable]
public class ArenaOwnerRecord
{
	public int ugid;
	public string name;
}
