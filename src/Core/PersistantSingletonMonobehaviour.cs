/// <summary>
/// A singleton meant to live as long as the program; there is one scene, so it is kept like any
/// other singleton.
/// </summary>
public class PersistantSingletonMonobehaviour<T> : SingleMonoBehaviour<T> where T : UnityEngine.MonoBehaviour
{
}
