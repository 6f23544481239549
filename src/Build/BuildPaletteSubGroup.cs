using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A block group's tab in the build palette.
/// </summary>
public class BuildPaletteSubGroup : MonoBehaviour
{
	/// <summary>
	/// Starts the name of each tab, before its group's id.
	/// </summary>
	public static string blockSubGroupPrefix = "BlockSubGroup_";

	public TextMeshProUGUI label;
	public Button tab;
}
