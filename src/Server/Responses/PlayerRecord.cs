/// <summary>
/// A player's name, balances and level.
/// </summary>
public class PlayerRecord
{
	public int ugid;
	public string name;
	public int credits;
	public int crystals;
	public int xp;
	public int level;
}
