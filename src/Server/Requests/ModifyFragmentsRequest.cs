/// <summary>
/// Changes a player's fragments of a part.
/// </summary>
public class ModifyFragmentsRequest : _u.ServerRequest<ModifyFragmentsResponse>
{
	public override string Endpoint	=> _u.Server.game + "player/fragments/modify";

	public ModifyFragmentsRequest (byte[] _postData) : base (_postData, null, null) {}
}
