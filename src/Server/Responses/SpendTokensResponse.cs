/// <summary>
/// The reply to spending a token.
/// </summary>
public class SpendTokensResponse
{
}
