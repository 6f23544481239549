/// <summary>
/// Turns the battery's charges into tokens of the type kept in urlParams[0].
/// </summary>
public class ConvertPlayerTokensRequest : _u.ServerRequest<TokensResponse>
{
	public override string Endpoint	=> _u.Server.game + "player/tokens/" + urlParams[0] + "/convert";

	public ConvertPlayerTokensRequest (int tokenType) : base (null, new string[]{tokenType.ToString()}, null) {}
}
