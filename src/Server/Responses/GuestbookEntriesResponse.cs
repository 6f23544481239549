/// <summary>
/// A home's guestbook: its entries, oldest first, and the players who wrote them.
/// </summary>
public class GuestbookEntriesResponse
{
	public PlayerRecord[] owners;
	public GuestbookEntry[] entries;
}
