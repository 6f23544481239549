// Stand-in for UnityEngine.QueryTriggerInteraction: whether a ray query hits triggers.
namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal,
        Ignore,
        Collide
    }
}
