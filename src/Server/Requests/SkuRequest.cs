/// <summary>
/// Reads the SKU whose id is kept in urlParams[0].
/// </summary>
public class SkuRequest : _u.ServerRequest<SkuResponse>
{
	public override string Endpoint	=> _u.Server.game + "sku/" + urlParams[0];

	public SkuRequest (int skuId) : base (null, new string[]{skuId.ToString()}, null) {}
}
