/// <summary>
/// The reply to UpgradePlayerPart.
/// </summary>
public class UpgradePlayerPartResponse
{
}
