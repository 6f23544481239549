/// <summary>
/// Reads the catalog of avatar traits and their variants.
/// </summary>
public class TraitsRequest : _u.ServerRequest<TraitsResponse>
{
	public override string Endpoint	=> _u.Server.game + "traits";

	public TraitsRequest () : base (null, null, null) {}
}
