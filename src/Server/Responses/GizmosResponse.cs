/// <summary>
/// The gizmos a player has saved.
/// </summary>
public class GizmosResponse
{
	public GizmoRecord[] gizmos;
}
