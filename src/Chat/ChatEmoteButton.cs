using SVGImporter;
using UnityEngine;

/// <summary>
/// A chat button that sends a message with an emote; it shows its icon with the SVG image beside it.
/// </summary>
[RequireComponent(typeof(SVGImage))]
public class ChatEmoteButton : MonoBehaviour
{
	public Emote emote;
}
