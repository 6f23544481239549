/// <summary>
/// The reply to deleting a gizmo.
/// </summary>
public class DeleteResponse
{
}
