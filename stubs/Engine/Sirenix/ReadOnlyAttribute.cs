// Stand-in for Sirenix.OdinInspector.ReadOnlyAttribute (Odin Inspector): marks a member read-only in the inspector; has no effect here.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All)]
    public class ReadOnlyAttribute : Attribute
    {
    }
}
