/// <summary>
/// The reply to buying a SKU.
/// </summary>
public class SkuBuyResponse
{
}
