using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The widget that shows the player's force factor with the player's portrait.
/// </summary>
public class ForceFactorWidget : SingleMonoBehaviour<ForceFactorWidget>
{
	[SerializeField] private Image profileImage = null;

	public void SelfPopulateProfileImage()
	{
		if (LoginManager.character != null)
			AvatarPortraitCache.Get(LoginManager.character.avatar_url, sprite => profileImage.sprite = sprite);
	}
}
