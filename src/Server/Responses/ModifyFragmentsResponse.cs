/// <summary>
/// The reply to ModifyFragmentsRequest.
/// </summary>
public class ModifyFragmentsResponse
{
}
