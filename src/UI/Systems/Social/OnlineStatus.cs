namespace UI.Systems.Social
{
	/// <summary>
	/// A player's status as friends see it; sent through the chat as an int.
	/// </summary>
	public enum OnlineStatus
	{
		offline,
		online
	}
}
