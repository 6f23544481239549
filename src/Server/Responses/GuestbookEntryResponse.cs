/// <summary>
/// The guestbook entry just saved.
/// </summary>
public class GuestbookEntryResponse
{
	public GuestbookEntry entry;
}
