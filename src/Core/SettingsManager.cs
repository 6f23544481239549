/// <summary>
/// The player's settings.
/// </summary>
public static class SettingsManager
{
	public static LoginManager.PlayerSex gender;
}
