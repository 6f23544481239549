using UnityEngine;

/// <summary>
/// The one instance of T in the scene: set in Awake, and until then found in the scene, inactive
/// objects included.
/// </summary>
public class SingleMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
				_instance = FindObjectOfType<T>(true);
			return _instance;
		}
	}

	protected virtual void Awake()
	{
		_instance = this as T;
	}
}
