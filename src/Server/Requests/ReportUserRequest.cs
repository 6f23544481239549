/// <summary>
/// Reports a player.
/// </summary>
public class ReportUserRequest : _u.ServerRequest<ReportUserReponse>
{
	public override string Endpoint	=> _u.Server.game + "player/report";

	public ReportUserRequest (byte[] _postData) : base (_postData, null, null) {}
}
