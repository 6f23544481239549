using UnityEngine;

/// <summary>
/// A button of the mobile build tool: releasing it runs its action.
/// </summary>
public class BuildToolAction : MonoBehaviour
{
	public virtual void OnPointerUp()
	{
	}
}
