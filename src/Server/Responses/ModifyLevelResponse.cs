/// <summary>
/// The reply to ModifyLevelRequest.
/// </summary>
public class ModifyLevelResponse
{
}
