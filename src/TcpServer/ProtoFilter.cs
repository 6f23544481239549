using System.Collections.Generic;

namespace TcpServer
{
    /// <summary>
    /// Filter out the data which match the flow protocol of your own.
    /// </summary>
    public interface ProtoFilter
    {
        /// <summary>
        /// Receives data from client and put it into the filter.
        /// </summary>
        void input(byte[] data);

        /// <summary>
        /// Gets matched message from the filter.
        /// </summary>
        List<string> swap_msgs();
    }
}
