/// <summary>
/// The mobile screen's canvas, which holds the screen-space menus and cards.
/// </summary>
public class MobileScreenSpace : SingleMonoBehaviour<MobileScreenSpace>
{
}
