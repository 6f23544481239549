// Stand-in for UnityEngine.Texture2D: a blank placeholder image.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
    }
}
