using System.Linq;
using UnityEngine;

/// <summary>
/// A panel of emoji buttons, each named after its emoji, that shows only the emojis owned.
/// </summary>
public class EmojiButtonList<T> : SingleMonoBehaviour<T> where T : MonoBehaviour
{
	[SerializeField] private GameObject[] emojiButtons = null;

	public void HideUnpurchasedEmojis(string[] owned)
	{
		foreach (GameObject button in emojiButtons)
			button.SetActive(owned.Contains(button.name));
	}
}
