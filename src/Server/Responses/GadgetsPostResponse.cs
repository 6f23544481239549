/// <summary>
/// The player's gadgets after a purchase.
/// </summary>
public class GadgetsPostResponse
{
}
