// Stand-in for UnityEngine.Texture: an image asset; nothing is drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
