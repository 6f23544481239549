using SVGImporter;

/// <summary>
/// Art the menus share: the icon of each game mode, by its number.
/// </summary>
public class UIManager : SingleMonoBehaviour<UIManager>
{
	public SVGAsset[] gameModeIcons = new SVGAsset[0];
}
