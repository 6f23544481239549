/// <summary>
/// Asks whether a user name may be taken.
/// </summary>
public class VerifyUsernameRequest : _u.ServerRequest<VerifyUsernameResponse>
{
	public override string Endpoint	=> _u.Server.email + "username/verify";

	public VerifyUsernameRequest (byte[] _postData) : base (_postData, null, null) {}
}
