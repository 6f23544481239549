using System.Linq;
using UnityEngine;

/// <summary>
/// The emoji definitions, loaded from Resources/Data/Emojis the first time one is looked up.
/// Each lookup gives null for an emoji with no definition.
/// </summary>
public class EmojiDataCollection
{
	EmojiData[] emojis;

	EmojiData[] Emojis => emojis ??= Resources.LoadAll("Data/Emojis", typeof(EmojiData)).Cast<EmojiData>().ToArray();

	public EmojiData GetGuestbookEmojiData(Emote type) => Emojis.FirstOrDefault(e => e.Type == type);

	public EmojiData GetGuestbookEmojiData(string serverName) => Emojis.FirstOrDefault(e => e.ServerName == serverName);
}
