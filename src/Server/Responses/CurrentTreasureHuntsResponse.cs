/// <summary>
/// The treasure hunts that are on.
/// </summary>
public class CurrentTreasureHuntsResponse
{
}
