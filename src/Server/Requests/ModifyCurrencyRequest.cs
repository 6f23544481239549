/// <summary>
/// Changes a player's balance of a currency.
/// </summary>
public class ModifyCurrencyRequest : _u.ServerRequest<ModifyCurrencyResponse>
{
	public override string Endpoint	=> _u.Server.game + "player/currency/modify";

	public ModifyCurrencyRequest (byte[] _postData) : base (_postData, null, null) {}
}
