// Stand-in for UnityEngine.RaycastHit: where a ray hit.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
    }
}
