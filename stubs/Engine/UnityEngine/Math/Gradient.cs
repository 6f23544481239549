// Stand-in for UnityEngine.Gradient: colour keys and alpha keys evaluated with linear interpolation.
using System;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys;
        public GradientAlphaKey[] alphaKeys;

        public Gradient()
        {
            colorKeys = new[] { new GradientColorKey(Color.white, 0f) };
            alphaKeys = new[] { new GradientAlphaKey(1f, 0f) };
        }

        // RGB comes from colorKeys, alpha from alphaKeys; null or empty key arrays count as white / alpha 1.
        public Color Evaluate(float time)
        {
            Color rgb = Color.white;
            if (colorKeys != null && colorKeys.Length > 0)
            {
                GradientColorKey[] sorted = colorKeys.OrderBy(k => k.time).ToArray();
                int from;
                int to;
                float t;
                FindSegment(sorted.Select(k => k.time).ToArray(), time, out from, out to, out t);
                rgb = Color.Lerp(sorted[from].color, sorted[to].color, t);
            }

            float alpha = 1f;
            if (alphaKeys != null && alphaKeys.Length > 0)
            {
                GradientAlphaKey[] sorted = alphaKeys.OrderBy(k => k.time).ToArray();
                int from;
                int to;
                float t;
                FindSegment(sorted.Select(k => k.time).ToArray(), time, out from, out to, out t);
                alpha = Mathf.Lerp(sorted[from].alpha, sorted[to].alpha, t);
            }

            return new Color(rgb.r, rgb.g, rgb.b, alpha);
        }

        // Picks the two keys around time (the same key twice when clamped at an end) and the blend factor.
        private static void FindSegment(float[] times, float time, out int from, out int to, out float t)
        {
            int last = times.Length - 1;
            if (time <= times[0])
            {
                from = 0;
                to = 0;
                t = 0f;
                return;
            }

            if (time >= times[last])
            {
                from = last;
                to = last;
                t = 0f;
                return;
            }

            for (int i = 0; i < last; i++)
            {
                if (time < times[i + 1])
                {
                    from = i;
                    to = i + 1;
                    float span = times[i + 1] - times[i];
                    t = span > 0f ? (time - times[i]) / span : 1f;
                    return;
                }
            }

            from = last;
            to = last;
            t = 0f;
        }
    }
}
