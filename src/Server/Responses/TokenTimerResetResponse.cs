/// <summary>
/// The reply to TokenTimerResetRequest.
/// </summary>
public class TokenTimerResetResponse
{
}
