/// <summary>
/// Reads the marketplace's items.
/// </summary>
public class MarketplaceItemsRequest : _u.ServerRequest<MarketplaceItemsResponse>
{
	public override string Endpoint	=> _u.Server.game + "marketplace/items";

	public MarketplaceItemsRequest () : base (null, null, null) {}
}
