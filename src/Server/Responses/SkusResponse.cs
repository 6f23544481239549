/// <summary>
/// The store's SKUs.
/// </summary>
public class SkusResponse
{
}
