using System.Collections.Generic;

namespace Poco
{
    /// <summary>
    /// The dumper interface definition.
    /// </summary>
    public interface IDumper
    {
        /// <summary>
        /// Gets the root node of current hierarchy tree.
        /// </summary>
        AbstractNode getRoot();

        /// <summary>
        /// Dumps all of the nodes of current hierarchy tree.
        /// </summary>
        /// <returns>Returns a dictionary.</returns>
        Dictionary<string, object> dumpHierarchy();

        /// <summary>
        /// Gets the screen size of the device logically.
        /// </summary>
        List<float> getPortSize();
    }
}
