using UnityEngine;

/// <summary>
/// An emoji: its kind and the name the backend knows it by.
/// </summary>
public class EmojiData : ScriptableObject
{
	public string ServerName;
	public Emote Type;

	Sprite icon;

	/// <summary>
	/// The art is not here: a blank placeholder named after the emoji.
	/// </summary>
	public Sprite IconSprite => icon ? icon : icon = new Sprite { name = ServerName };
}
