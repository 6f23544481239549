/// <summary>
/// The version of this build, as the game's assembly states it.
/// </summary>
public static class CurrentVersion
{
	public static string version = typeof(CurrentVersion).Assembly.GetName().Version?.ToString();
}
