/// <summary>
/// The product bought and the token that proves the purchase.
/// </summary>
public class IAPGooglePurchaseData
{
	public string productId;
	public string packageName;
	public string purchaseToken;
}
