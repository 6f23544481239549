/// <summary>
/// What the game remembers about the user across sessions, saved with the character.
/// </summary>
public class UserMeta
{
}
