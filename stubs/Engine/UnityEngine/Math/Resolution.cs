// Stand-in for UnityEngine.Resolution: a screen size and refresh rate.
using System;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;

        public override string ToString()
        {
            return FormattableString.Invariant($"{width} x {height} @ {refreshRate}Hz");
        }
    }
}
