using UnityEngine;

/// <summary>
/// A player's character in the world.
/// </summary>
public class PlayerCharacter : MonoBehaviour
{
	/// <summary>
	/// The local player's character: the first in the scene; later ones are other players.
	/// </summary>
	public static PlayerCharacter localInstance;

	public byte team;
	public PlayerAvatar playerAvatar;

	void Awake()
	{
		if (!localInstance) localInstance = this;
	}

	/// <summary>
	/// The local player's ugid, which is the signed-in user's.
	/// </summary>
	public static string GetLocalInstanceUgidString()
	{
		return LoginManager.user.ugid.ToString();
	}
}
