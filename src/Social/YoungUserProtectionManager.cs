/// <summary>
/// Protection for young players, active until a parent has verified the account.
/// </summary>
public class YoungUserProtectionManager : SingleMonoBehaviour<YoungUserProtectionManager>
{
	public bool active;
	public bool parentVerified;

	/// <summary>
	/// Takes the parent verification from the signed-in account: an activated account is verified.
	/// </summary>
	public void RefreshParentVerified()
	{
		parentVerified = LoginManager.user.isActivated;
	}
}
