/// <summary>
/// The arenas an arena search found.
/// </summary>
public class LevelPostResponse
{
}
