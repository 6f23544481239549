/// <summary>
/// The player's gadgets.
/// </summary>
public class GadgetsResponse
{
}
