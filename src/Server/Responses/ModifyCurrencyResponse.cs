/// <summary>
/// The reply to ModifyCurrencyRequest.
/// </summary>
public class ModifyCurrencyResponse
{
}
