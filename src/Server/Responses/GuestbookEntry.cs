/// <summary>
/// A visitor's entry in a home's guestbook: the emojis the player left and when.
/// </summary>
public class GuestbookEntry
{
	public string id;
	public int player;
	public int home;
	public string Timestamp;
	public string[] emojis;
}
