/// <summary>
/// Completes the player's personal treasure hunt.
/// </summary>
public class CompletePersonalTreasureHuntKeyRequest : _u.ServerRequest<CompletePersonalTreasureHuntKeyResponse>
{
	public override string Endpoint	=> _u.Server.game + "treasurehunts/personal/complete";

	public CompletePersonalTreasureHuntKeyRequest (byte[] _postData) : base (_postData, null, null) {}
}
