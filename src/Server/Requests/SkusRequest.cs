/// <summary>
/// Reads the store's SKUs.
/// </summary>
public class SkusRequest : _u.ServerRequest<SkusResponse>
{
	public override string Endpoint	=> _u.Server.game + "skus";

	public SkusRequest () : base (null, null, null) {}
}
