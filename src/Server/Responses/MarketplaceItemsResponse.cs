/// <summary>
/// The marketplace's items.
/// </summary>
public class MarketplaceItemsResponse
{
}
