/// <summary>
/// Server request that posts to player/part/{id}/upgrade, with the part id as the first URL
/// parameter.
/// </summary>
public class UpgradePlayerPart : _u.ServerRequest<UpgradePlayerPartResponse>
{
	public override string Endpoint	=> _u.Server.game + "player/part/" + m_playerpartid + "/upgrade";
	private string m_playerpartid	=> urlParams[0];

	public UpgradePlayerPart (int m_playerpartid, byte[] _postData) : base (_postData, new string[]{m_playerpartid.ToString()}, null) {}
}
