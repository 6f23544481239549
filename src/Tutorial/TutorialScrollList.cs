using ObleNor.Authoring;
using UnityEngine;

/// <summary>
/// The tiles of the tutorial index: one per tutorial level, or the online levels, which this code
/// does not fetch.
/// </summary>
public class TutorialScrollList : MonoBehaviour
{
	[SerializeField]
	MenuElement tilePrefab = null;

	bool online;

	public void ViewOnlineLevels(bool online)
	{
		this.online = online;
	}

	/// <summary>
	/// Rebuilds the tiles, each named after its level; the levels' authors become known to
	/// SaveLoadManager.
	/// </summary>
	public void ForceRefresh()
	{
		foreach (Transform tile in transform)
		{
			tile.SetParent(null);
			Destroy(tile.gameObject);
		}
		if (online) return;
		foreach (TutorialLevel level in Resources.LoadAll("Data/TutorialLevels", typeof(TutorialLevel)))
		{
			MenuElement tile = Instantiate(tilePrefab, transform);
			tile.name = level.name;
			tile.activated = level.level;
			if (level.author != null)
			{
				tile.userID = level.author.ugid;
				SaveLoadManager.instance.userRecords[level.author.ugid] = level.author;
			}
			tile.gameObject.SetActive(true);
		}
	}
}
