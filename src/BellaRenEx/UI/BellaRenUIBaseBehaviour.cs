using UnityEngine;

namespace BellaRenEx.UI
{
	/// <summary>
	/// The base of the HUD's elements: the lifecycle calls they extend.
	/// </summary>
	public class BellaRenUIBaseBehaviour : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}

		protected virtual void OnEnable()
		{
		}

		protected virtual void Start()
		{
		}
	}
}
