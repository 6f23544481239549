/// <summary>
/// A part the player holds, at its level.
/// </summary>
public class PlayerPartRecord
{
	public int id;
	public int level;
}
