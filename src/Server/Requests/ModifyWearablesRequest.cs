/// <summary>
/// Gives a player a wearable variant.
/// </summary>
public class ModifyWearablesRequest : _u.ServerRequest<ModifyWearablesResponse>
{
	public override string Endpoint	=> _u.Server.game + "player/wearables/modify";

	public ModifyWearablesRequest (byte[] _postData) : base (_postData, null, null) {}
}
