// Stand-in for UnityEngine.AnimationCurve: keyframes evaluated with linear interpolation (no tangents).
using System;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        /// <summary>
        /// This is a plain field, so writing to one element changes the curve; Unity's keys
        /// property returns a copy.
        /// </summary>
        public Keyframe[] keys;

        public AnimationCurve()
        {
            keys = new Keyframe[0];
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys ?? new Keyframe[0];
        }

        // Linear between keys in time order; the first/last key's value outside their range; 0 with no keys.
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0)
            {
                return 0f;
            }

            Keyframe[] sorted = keys.OrderBy(k => k.time).ToArray();
            if (time <= sorted[0].time)
            {
                return sorted[0].value;
            }

            Keyframe last = sorted[sorted.Length - 1];
            if (time >= last.time)
            {
                return last.value;
            }

            for (int i = 0; i < sorted.Length - 1; i++)
            {
                Keyframe from = sorted[i];
                Keyframe to = sorted[i + 1];
                if (time < to.time)
                {
                    float span = to.time - from.time;
                    if (span <= 0f)
                    {
                        return to.value;
                    }

                    return from.value + (to.value - from.value) * ((time - from.time) / span);
                }
            }

            return last.value;
        }
    }
}
