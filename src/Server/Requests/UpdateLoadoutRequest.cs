/// <summary>
/// Saves the player's loadout whose id is kept in urlParams[0].
/// </summary>
public class UpdateLoadoutRequest : _u.ServerRequest<LoadoutResponse>
{
	public override string Endpoint	=> _u.Server.game + "player/" + LoginManager.player.ugid + "/loadout/" + urlParams[0];

	public UpdateLoadoutRequest (int loadoutId, byte[] _postData) : base (_postData, new string[]{loadoutId.ToString()}, null) {}
}
