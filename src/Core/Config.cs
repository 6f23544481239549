/// <summary>
/// Switches that the game's systems set and read while it runs.
/// </summary>
public static class Config
{
	/// <summary>
	/// True when the game runs without the realtime network, so the chat stays offline too.
	/// </summary>
	public static bool photonOffline;

	/// <summary>
	/// True while a loadout made for the moment (not one of the player's saved ones) is applied.
	/// </summary>
	public static bool customLoadoutApplied;
}
