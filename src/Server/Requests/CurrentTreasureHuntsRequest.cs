/// <summary>
/// Reads the current treasure hunts.
/// </summary>
public class CurrentTreasureHuntsRequest : _u.ServerRequest<CurrentTreasureHuntsResponse>
{
	public override string Endpoint	=> _u.Server.game + "treasurehunts/current";

	public CurrentTreasureHuntsRequest () : base (null, null, null) {}
}
