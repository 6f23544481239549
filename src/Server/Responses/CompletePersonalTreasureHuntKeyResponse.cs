/// <summary>
/// The state of the player's personal treasure hunt.
/// </summary>
public class CompletePersonalTreasureHuntKeyResponse
{
}
