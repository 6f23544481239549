using System.Collections.Generic;

/// <summary>
/// What the game remembers about the user across sessions, saved with the character.
/// </summary>
public class UserMeta
{
	/// <summary>
	/// The tutorials the user has finished.
	/// </summary>
	public List<string> tutorials = new List<string>();

	public void AddTinkeringTut()
	{
		if (!tutorials.Contains("tinkering"))
			tutorials.Add("tinkering");
	}
}
