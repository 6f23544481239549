/// <summary>
/// A player's record with what the player owns.
/// </summary>
public class PlayerResponse
{
	public PlayerRecord player;
	public LoadoutRecord[] gadget_loadouts;
	public LoadoutRecord[] gizmo_loadouts;
	public string[] dlc_owned;
	public string[] emojis;
	public string[] emotes;
	public Character[] characters;
	public string[] wearables;
}
