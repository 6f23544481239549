using UnityEngine;

/// <summary>
/// A player's character in the world.
/// </summary>
public class PlayerCharacter : MonoBehaviour
{
	public static PlayerCharacter localInstance;

	public PlayerAvatar playerAvatar;

	private void Awake()
	{
		if (!localInstance)
			localInstance = this;
	}

	/// <summary>
	/// The local player's ugid, which is the signed-in user's.
	/// </summary>
	public static string GetLocalInstanceUgidString()
	{
		return LoginManager.user.ugid.ToString();
	}
}
