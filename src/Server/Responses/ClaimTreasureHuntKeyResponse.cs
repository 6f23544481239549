/// <summary>
/// The reply to claiming a treasure hunt key.
/// </summary>
public class ClaimTreasureHuntKeyResponse
{
}
