using TMPro;
using UnityEngine;

/// <summary>
/// The name shown over a player's avatar.
/// </summary>
public class AvatarNamePlate : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI label = null;

	public void SetNameplate(AvatarProxy proxy)
	{
		label.text = proxy.senderName;
	}
}
