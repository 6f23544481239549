using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One visitor's entry in the owner's guestbook: name, visit time, emojis and portrait.
/// </summary>
public class GuestbookVisitorElement : MonoBehaviour
{
	[SerializeField]
	TextMeshProUGUI visitorName = null;
	[SerializeField]
	TextMeshProUGUI visitTime = null;
	[SerializeField]
	Image[] emojis = null;
	[SerializeField]
	Image portrait = null;

	/// <summary>
	/// Also moves the element below those filled before it, so the list reads in the order it is
	/// filled.
	/// </summary>
	public void Populate(GuestbookMenuController.GuestbookData data)
	{
		transform.SetSiblingIndex(int.MaxValue);
		visitorName.SetText(data.visitorName);
		visitTime.SetText(data.visitTime);
		for (int i = 0; i < emojis.Length; i++)
		{
			EmojiData emoji = i < data.emojis.Length ? DataCollectionManager.instance.EmojiData.GetGuestbookEmojiData(data.emojis[i]) : null;
			emojis[i].gameObject.SetActive(emoji != null);
			if (emoji != null)
				emojis[i].sprite = emoji.IconSprite;
		}
		AvatarPortraitCache.Get(data.visitorPortralURL, sprite => portrait.sprite = sprite);
	}
}
