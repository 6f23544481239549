/// <summary>
/// One SKU of the store.
/// </summary>
public class SkuResponse
{
}
