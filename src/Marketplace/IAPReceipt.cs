/// <summary>
/// A store receipt with the platform's payload.
/// </summary>
public class IAPReceipt<T>
{
	public T PayloadData;
}
