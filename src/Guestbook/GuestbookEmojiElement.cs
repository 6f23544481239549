using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One emoji button of the guestbook: a tap puts its emoji into the strip, or takes it out when it
/// is already there. An inactive button is one whose emoji is not in the strip.
/// </summary>
[RequireComponent(typeof(Button))]
public class GuestbookEmojiElement : MonoBehaviour
{
	public Emote EmojiType;

	bool active;

	public void UE_SelectEmoji()
	{
		active = !active;
		if (active)
			GuestbookMenuController.instance.AddEmoji(this, EmojiType);
		else
			GuestbookMenuController.instance.RemoveEmoji(EmojiType);
	}

	public void EnableIfInactive()
	{
		if (!active)
			GetComponent<Button>().interactable = true;
	}

	public void DisableIfInactive()
	{
		if (!active)
			GetComponent<Button>().interactable = false;
	}

	public void SetInactive()
	{
		active = false;
	}
}
