/// <summary>
/// The reply to ModifyTokensRequest.
/// </summary>
public class ModifyTokensResponse
{
}
