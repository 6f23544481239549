/// <summary>
/// The player's place in the realtime network: the commons instance, and whether the player is in the commons
/// (the pre-lobby, where the game starts) or in a match.
/// </summary>
public static class NetworkManager
{
	public enum StartMode : byte
	{
		invalid
	}

	/// <summary>
	/// The commons instance the player is in, -1 for none.
	/// </summary>
	public static int commonsInstance = -1;
	public static bool isPreLobby = true;
	public static StartMode startMode;

	/// <summary>
	/// Whether the signed-in player owns the level being played.
	/// </summary>
	public static bool ownsLevel;

	/// <summary>
	/// A room instance name starts with its mode: "timetrial", "ai" or "playground" for the quick matches.
	/// </summary>
	public static bool IsInstanceTimeTrialOrAiOrPlayground(string instance)
	{
		return instance != null && (instance.StartsWith("timetrial") || instance.StartsWith("ai") || IsInstancePlayground(instance));
	}

	public static bool IsInstancePlayground(string instance)
	{
		return instance != null && instance.StartsWith("playground");
	}
}
