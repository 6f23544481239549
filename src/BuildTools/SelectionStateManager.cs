/// <summary>
/// The state of the build selection and the counts of what was done to it.
/// </summary>
public class SelectionStateManager : SingleMonoBehaviour<SelectionStateManager>
{
	public int redos;
}
