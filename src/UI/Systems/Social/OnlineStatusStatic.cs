namespace UI.Systems.Social
{
	/// <summary>
	/// The signed-in player's own status.
	/// </summary>
	public static class OnlineStatusStatic
	{
		public static OnlineStatus current = OnlineStatus.online;
	}
}
