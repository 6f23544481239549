/// <summary>
/// The state of the networked game.
/// </summary>
public class NetworkManager
{
	/// <summary>
	/// Whether the signed-in player owns the level being played.
	/// </summary>
	public static bool ownsLevel;
}
