/// <summary>
/// Buys the SKU whose id is kept in urlParams[0].
/// </summary>
public class SkuBuyRequest : _u.ServerRequest<SkuBuyResponse>
{
	public override string Endpoint	=> _u.Server.game + "sku/" + urlParams[0] + "/buy";

	public SkuBuyRequest (int skuId, byte[] _postData) : base (_postData, new string[]{skuId.ToString()}, null) {}
}
