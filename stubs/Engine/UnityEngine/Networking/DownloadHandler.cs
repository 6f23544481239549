// Stand-in for UnityEngine.Networking.DownloadHandler: keeps the reply's body.
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; private set; }

        public string text => data == null ? null : Encoding.UTF8.GetString(data);

        internal void Receive(byte[] body) => data = body;
    }
}
