/// <summary>
/// The player's social state kept from the backend.
/// </summary>
public static class SocialServer
{
	public static int[] friends = new int[0];

	/// <summary>
	/// Reads the signed-in player's friends again.
	/// </summary>
	public static void RefreshFriendsLists()
	{
		_u.Server.Send<FriendsResponse>("player/" + LoginManager.user.ugid + "/friends", response => friends = response.friends);
	}
}
