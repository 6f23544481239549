/// <summary>
/// Claims a treasure hunt key.
/// </summary>
public class ClaimTreasureHuntKeyRequest : _u.ServerRequest<ClaimTreasureHuntKeyResponse>
{
	public override string Endpoint	=> _u.Server.game + "treasurehunts/claim";

	public ClaimTreasureHuntKeyRequest (byte[] _postData) : base (_postData, null, null) {}
}
