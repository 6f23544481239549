/// <summary>
/// Reads the player's personal treasure hunt.
/// </summary>
public class PersonalTreasureHuntsRequest : _u.ServerRequest<CurrentTreasureHuntsResponse>
{
	public override string Endpoint	=> _u.Server.game + "treasurehunts/personal";

	public PersonalTreasureHuntsRequest (byte[] _postData) : base (_postData, null, null) {}
}
