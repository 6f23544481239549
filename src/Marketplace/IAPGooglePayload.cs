/// <summary>
/// Google Play's part of a store receipt.
/// </summary>
public class IAPGooglePayload
{
	public IAPGooglePurchaseData data;
}
