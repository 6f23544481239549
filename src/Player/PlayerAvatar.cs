using UnityEngine;

/// <summary>
/// The avatar a player character wears.
/// </summary>
public class PlayerAvatar : MonoBehaviour
{
	public string CharacterPortraitURL;
}
