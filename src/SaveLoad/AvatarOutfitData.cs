/// <summary>
/// An avatar's outfit, saved as the character's appearance.
/// </summary>
public class AvatarOutfitData
{
}
