using System;
using System.Collections.Generic;
using System.Linq;
using _u;

namespace UI.Systems.Social.Profile
{
	/// <summary>
	/// A player's profile, loaded from the backend once and then kept by ugid.
	/// </summary>
	public class ProfileData
	{
		private static readonly Dictionary<int, ProfileData> cache = new Dictionary<int, ProfileData>();

		public int ugid;
		public string name;
		public string avatarImageUrl;
		public OnlineStatus onlineStatus;
		public string photonRoomInstance;

		/// <summary>
		/// The player's id in the chat, "ugid~name".
		/// </summary>
		public string userId => UGenChat.UgidAndNameToUserId(ugid, name);

		public static void Get(int ugid, Action<ProfileData> callback)
		{
			if (cache.TryGetValue(ugid, out ProfileData cached))
			{
				callback(cached);
				return;
			}
			Server.instance.GetPlayerRecord(ugid, response =>
			{
				var profile = new ProfileData { ugid = ugid, name = response.player.name, avatarImageUrl = response.characters.FirstOrDefault()?.avatar_url };
				cache[ugid] = profile;
				callback(profile);
			}, error => callback(null));
		}

		/// <summary>
		/// The kept profile of the chat user "ugid~name", or null.
		/// </summary>
		public static ProfileData Get(string userId)
		{
			return cache.TryGetValue(UGenChat.UserIdToUgid(userId), out ProfileData profile) ? profile : null;
		}

		public void SetAndCacheAvatarImage(string url)
		{
			avatarImageUrl = url;
			AvatarPortraitCache.Get(url, portrait => { });
		}
	}
}
