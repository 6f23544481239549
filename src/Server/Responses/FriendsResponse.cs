/// <summary>
/// The ugids of a player's friends.
/// </summary>
public class FriendsResponse
{
	public int[] friends;
}
