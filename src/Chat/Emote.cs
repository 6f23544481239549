/// <summary>
/// The emoji kinds a player can send: in the guestbook, in quick chat and on the emoji panels.
/// </summary>
public enum Emote
{
	none,
	smile,
	heart,
	laugh,
	wow,
	sad,
	angry,
	cool,
	thumbsup
}
