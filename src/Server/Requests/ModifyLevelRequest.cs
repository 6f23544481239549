/// <summary>
/// Sets a player's level.
/// </summary>
public class ModifyLevelRequest : _u.ServerRequest<ModifyLevelResponse>
{
	public override string Endpoint	=> _u.Server.game + "player/level/modify";

	public ModifyLevelRequest (byte[] _postData) : base (_postData, null, null) {}
}
