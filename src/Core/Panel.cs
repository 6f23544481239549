using UnityEngine;

/// <summary>
/// A panel of the interface.
/// </summary>
public class Panel : MonoBehaviour
{
}
