/// <summary>
/// Gives a player a token of a type.
/// </summary>
public class ModifyTokensRequest : _u.ServerRequest<ModifyTokensResponse>
{
	public override string Endpoint	=> _u.Server.game + "player/tokens/modify";

	public ModifyTokensRequest (byte[] _postData) : base (_postData, null, null) {}
}
