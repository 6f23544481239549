/// <summary>
/// Has a store receipt for a DLC checked and the DLC granted.
/// </summary>
public class DlcBuyRequest : _u.ServerRequest<DlcBuyResponse>
{
	public override string Endpoint	=> _u.Server.game + "dlc/buy";

	public DlcBuyRequest (byte[] _postData) : base (_postData, null, null) {}
}
