// Stand-in for UnityEngine.SystemInfo: this device's id, stable for the machine.
using System;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "device-" + Environment.MachineName.ToLowerInvariant();
    }
}
