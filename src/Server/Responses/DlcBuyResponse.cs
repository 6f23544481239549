/// <summary>
/// The reply to a DLC purchase check.
/// </summary>
public class DlcBuyResponse
{
}
