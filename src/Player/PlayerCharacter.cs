using UnityEngine;

/// <summary>
/// A player's character in the world.
/// </summary>
public class PlayerCharacter : MonoBehaviour
{
	/// <summary>
	/// This device's player: the first character of the scene.
	/// </summary>
	public static PlayerCharacter localInstance;

	/// <summary>
	/// The hammer's parts as the other players see them.
	/// </summary>
	public Loadout.Slots hammerSlots;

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

	/// <summary>
	/// Shows the hammer with these parts; null takes the melee loadout applied here.
	/// </summary>
	public void CmdUpdateHammerMesh(Loadout.Slots slots)
	{
		hammerSlots = slots ?? Loadout.Stats.melee.slots;
	}
}
