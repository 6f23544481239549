/// <summary>
/// The state of the game the player is in.
/// </summary>
public static class GameStateManager
{
	public static GameState gameState;

	/// <summary>
	/// True while the match restarts.
	/// </summary>
	public static bool isRestarting;
}
