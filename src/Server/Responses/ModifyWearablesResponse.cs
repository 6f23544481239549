/// <summary>
/// The reply to ModifyWearablesRequest.
/// </summary>
public class ModifyWearablesResponse
{
}
