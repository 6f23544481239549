/// <summary>
/// The game's custom properties of a Photon room.
/// </summary>
public static class PhotonProps
{
	public static string GetInstance(Room room)
	{
		return (string)room.CustomProperties["instance"];
	}

	/// <summary>
	/// The id of the level played in the room, 0 for none.
	/// </summary>
	public static int GetLevelId(Room room)
	{
		return (int?)room.CustomProperties["level"] ?? 0;
	}

	public static string GetDisplayName(Room room)
	{
		return (string)room.CustomProperties["displayName"];
	}
}
