/// <summary>
/// Starts the player's personal treasure hunt over.
/// </summary>
public class ResetPersonalTreasureHuntKeyRequest : _u.ServerRequest<CompletePersonalTreasureHuntKeyResponse>
{
	public override string Endpoint	=> _u.Server.game + "treasurehunts/personal/reset";

	public ResetPersonalTreasureHuntKeyRequest (byte[] _postData) : base (_postData, null, null) {}
}
