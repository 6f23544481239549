/// <summary>
/// A part the player holds.
/// </summary>
public class PlayerPartRecord
{
}
