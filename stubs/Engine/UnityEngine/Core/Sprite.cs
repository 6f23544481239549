// Stand-in for UnityEngine.Sprite: a placeholder image for UI; nothing is drawn.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
