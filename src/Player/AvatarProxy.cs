using UnityEngine;

/// <summary>
/// Another player shown in the commons from their chat messages: who they are, what they are doing and where.
/// </summary>
public class AvatarProxy : MonoBehaviour
{
	public AvatarNamePlate NamePlate;

	public int ugid;
	public byte[] appearance;
	public float lastHeartbeat;
	public GameState gameState;
	public string level;
	public byte numPlayers;
	public bool roomOpen;
	public string instance;
	public bool isQuickmatch;
	public bool isPlayground;
	public string senderName;
	public NetworkManager.StartMode startMode;
	public byte team;

	/// <summary>
	/// Dresses the proxy as the player: their ugid and their character's appearance.
	/// </summary>
	public void UpdateAvatar(int ugid, byte[] appearance)
	{
		this.ugid = ugid;
		this.appearance = appearance;
	}
}
