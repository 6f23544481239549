/// <summary>
/// Claims a key of the player's personal treasure hunt.
/// </summary>
public class ClaimPersonalTreasureHuntKeyRequest : _u.ServerRequest<ClaimTreasureHuntKeyResponse>
{
	public override string Endpoint	=> _u.Server.game + "treasurehunts/personal/claim";

	public ClaimPersonalTreasureHuntKeyRequest (byte[] _postData) : base (_postData, null, null) {}
}
