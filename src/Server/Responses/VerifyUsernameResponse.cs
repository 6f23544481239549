/// <summary>
/// Whether a user name may be taken; the email service answers it.
/// </summary>
[ResponseEmail]
public class VerifyUsernameResponse
{
}
