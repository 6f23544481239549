// Stand-in for UnityEngine.Matrix4x4: only the identity value the game's scripts pass around; it holds no data.
namespace UnityEngine
{
    public struct Matrix4x4
    {
        public static Matrix4x4 identity => default;
    }
}
