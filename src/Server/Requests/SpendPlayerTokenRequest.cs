/// <summary>
/// Spends one token of the type kept in urlParams[0].
/// </summary>
public class SpendPlayerTokenRequest : _u.ServerRequest<SpendTokensResponse>
{
	public override string Endpoint	=> _u.Server.game + "player/tokens/" + urlParams[0] + "/spend";

	public SpendPlayerTokenRequest (int tokenType, byte[] _postData) : base (_postData, new string[]{tokenType.ToString()}, null) {}
}
