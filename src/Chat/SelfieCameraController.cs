/// <summary>
/// The selfie camera, with its emoji buttons.
/// </summary>
public class SelfieCameraController : EmojiButtonList<SelfieCameraController>
{
}
