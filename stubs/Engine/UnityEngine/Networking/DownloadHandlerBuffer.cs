// Stand-in for UnityEngine.Networking.DownloadHandlerBuffer: keeps the reply's body in memory.
namespace UnityEngine.Networking
{
    public class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
