/// <summary>
/// Recharges the battery the way kept in urlParams[0] (1 one charge, 2 full).
/// </summary>
public class TokenTimerResetRequest : _u.ServerRequest<TokenTimerResetResponse>
{
	public override string Endpoint	=> _u.Server.game + "player/tokens/timers/" + urlParams[0] + "/reset";

	public TokenTimerResetRequest (int rechargeId, byte[] _postData) : base (_postData, new string[]{rechargeId.ToString()}, null) {}
}
