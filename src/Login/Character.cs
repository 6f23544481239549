/// <summary>
/// The player's avatar character; appearance is its outfit as JSON.
/// </summary>
public class Character
{
	public int id;
	public string avatar_url;
	public string appearance;
}
