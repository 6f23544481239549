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

	/// <summary>
	/// The hammer's parts as the other players see them.
	/// </summary>
	public Loadout.Slots hammerSlots;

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

	/// <summary>
	/// Shows the hammer with these parts; null takes the melee loadout applied here.
	/// </summary>
	public void CmdUpdateHammerMesh(Loadout.Slots slots)
	{
		hammerSlots = slots ?? Loadout.Stats.melee.slots;
	}
}
