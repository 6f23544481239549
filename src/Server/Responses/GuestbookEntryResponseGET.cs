/// <summary>
/// One guestbook entry, as read back.
/// </summary>
public class GuestbookEntryResponseGET
{
	public GuestbookEntry entry;
}
