using System.Text;
using _u;
using BellaRenEx;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Signs this device in at start, keeps the session for the requests that follow, then loads the
/// player record.
/// </summary>
public class LoginManager : SingleMonoBehaviour<LoginManager>
{
	public enum PlayerSex : byte
	{
		male,
		female
	}

	[ResponseAuth]
	public class UserData
	{
		public int ugid;
		public string name;
		public string token;
		public bool isActivated;
		public UserMeta meta;
	}

	public static UserData user;
	public static PlayerRecord player;
	public static Character character;
	public static byte[] appearance;
	public static bool isLoggedInAndIsSceneLoaded;
	public static bool playerIsLoaded;
	public static bool hasSavedGizmo;

	private void Start()
	{
		WWWForm form = new WWWForm();
		form.AddField("device", SystemInfo.deviceUniqueIdentifier);
		form.AddField("platform", Server.platform);
		SingleMonoBehaviour<Server>.instance.GoogleLogin(form, OnLoggedIn);
	}

	private void OnLoggedIn(UserData data)
	{
		user = data;
		BellaRen.lorrenHeaders["Authorization"] = "Bearer " + data.token;
		isLoggedInAndIsSceneLoaded = true;
		SingleMonoBehaviour<Server>.instance.GetPlayerRecord(OnPlayerRecord);
	}

	private void OnPlayerRecord(PlayerResponse data)
	{
		Server.Refresh(data);
		hasSavedGizmo = data.gizmo_loadouts.IsGreaterThanZero();
		playerIsLoaded = true;
		UGenChat.instance?.Initialize();
	}

	/// <summary>
	/// Keeps the player's character and its appearance as the bytes sent to other players.
	/// </summary>
	public static void SetCharacter(Character value)
	{
		character = value;
		appearance = value?.appearance == null ? null : Encoding.UTF8.GetBytes(value.appearance);
	}

	/// <summary>
	/// Saves the user meta with the player's character.
	/// </summary>
	public void UpdateUserMeta()
	{
		SingleMonoBehaviour<Server>.instance.UpdateCharacter(Server.Refresh, null, meta: JsonConvert.SerializeObject(user.meta));
	}
}
