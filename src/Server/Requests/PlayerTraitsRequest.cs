/// <summary>
/// Reads the traits and variants the player owns.
/// </summary>
public class PlayerTraitsRequest : _u.ServerRequest<TraitsResponse>
{
	public override string Endpoint	=> _u.Server.game + "player/traits";

	public PlayerTraitsRequest () : base (null, null, null) {}
}
