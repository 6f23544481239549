using UnityEngine;

/// <summary>
/// The menu of quick-chat choices that a custom button opens; a choice sets the button it belongs to.
/// </summary>
public class CustomButtonMenu : MonoBehaviour
{
	public void Enable()
	{
		gameObject.SetActive(true);
	}

	public void UpdateButton(string message, Emote emote)
	{
		GetComponentInParent<CustomButtonController>().SetButton(message, emote);
		gameObject.SetActive(false);
	}
}
