/// <summary>
/// Reads the player's tokens.
/// </summary>
public class PlayerTokensRequest : _u.ServerRequest<TokensResponse>
{
	public override string Endpoint	=> _u.Server.game + "player/tokens";

	public PlayerTokensRequest () : base (null, null, null) {}
}
