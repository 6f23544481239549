using TMPro;
using UnityEngine;

/// <summary>
/// A card that shows a message over the game for a few seconds.
/// </summary>
public class StoryCard : SingleMonoBehaviour<StoryCard>
{
	[SerializeField] private TextMeshProUGUI text = null;
	private float hideTime;

	public static void Fire(string message, float seconds)
	{
		instance.text.text = message;
		instance.text.gameObject.SetActive(true);
		instance.hideTime = Time.time + seconds;
	}

	private void Update()
	{
		if (Time.time >= hideTime)
			text.gameObject.SetActive(false);
	}
}
