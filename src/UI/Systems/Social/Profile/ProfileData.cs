using System;
using System.Collections.Generic;
using System.Linq;
using _u;

namespace UI.Systems.Social.Profile
{
	/// <summary>
	/// A player's profile: name and avatar image, loaded from the backend once and kept by ugid.
	/// </summary>
	public class ProfileData
	{
		private static readonly Dictionary<int, ProfileData> cache = new Dictionary<int, ProfileData>();

		public int ugid;
		public string name;
		public string avatarImageUrl;

		/// <summary>
		/// Calls back with the player's profile, or with null when there is no such player.
		/// </summary>
		public static void Get(int ugid, Action<ProfileData> callback)
		{
			if (cache.TryGetValue(ugid, out ProfileData profile))
			{
				callback(profile);
				return;
			}
			SingleMonoBehaviour<Server>.instance.GetPlayerRecord(ugid, response =>
			{
				cache[ugid] = profile = new ProfileData { ugid = ugid, name = response.player.name, avatarImageUrl = response.characters.FirstOrDefault()?.avatar_url };
				callback(profile);
			}, error => callback(null));
		}
	}
}
