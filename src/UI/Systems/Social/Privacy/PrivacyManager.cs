using System.Linq;
using UnityEngine;

namespace UI.Systems.Social.Privacy
{
	/// <summary>
	/// The players this player has blocked, kept in PlayerPrefs one chat user id a line.
	/// </summary>
	public class PrivacyManager
	{
		public static readonly PrivacyManager instance = new PrivacyManager();
		private const string blockedKey = "blocked";

		public void Block(string userId)
		{
			string blocked = PlayerPrefs.GetString(blockedKey, "");
			if (!blocked.Split('\n').Contains(userId))
				PlayerPrefs.SetString(blockedKey, blocked + userId + "\n");
		}
	}
}
