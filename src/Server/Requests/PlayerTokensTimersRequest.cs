/// <summary>
/// Reads the battery's charges and the wait for the next one.
/// </summary>
public class PlayerTokensTimersRequest : _u.ServerRequest<PlayerTokensTimersResponse>
{
	public override string Endpoint	=> _u.Server.game + "player/tokens/timers";

	public PlayerTokensTimersRequest () : base (null, null, null) {}
}
