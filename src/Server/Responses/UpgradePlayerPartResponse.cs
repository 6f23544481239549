/// <summary>
/// The reply to UpgradePlayerPart: the part at its new level and the player after paying.
/// </summary>
public class UpgradePlayerPartResponse
{
	public PlayerPartRecord part;
	public PlayerRecord player;
}
