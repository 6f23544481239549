using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Portraits by their URL, each made once. The image host is not reachable here, so a portrait is
/// a blank placeholder named after its URL.
/// </summary>
public static class AvatarPortraitCache
{
	private static readonly Dictionary<string, Sprite> portraits = new Dictionary<string, Sprite>();

	public static void Get(string url, Action<Sprite> callback)
	{
		if (!portraits.TryGetValue(url, out Sprite portrait) || portrait == null)
			portraits[url] = portrait = new Sprite { name = url };
		callback(portrait);
	}
}
