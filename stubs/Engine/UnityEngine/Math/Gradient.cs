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

        // RGB comes from colorKeys, alpha from alphaKeys, each channel interpolated like an AnimationCurve; null or
        // empty key arrays count as white / alpha 1.
        public Color Evaluate(float time)
        {
            return new Color(
                Channel(colorKeys, k => new Keyframe(k.time, k.color.r), time),
                Channel(colorKeys, k => new Keyframe(k.time, k.color.g), time),
                Channel(colorKeys, k => new Keyframe(k.time, k.color.b), time),
                Channel(alphaKeys, k => new Keyframe(k.time, k.alpha), time));
        }

        private static float Channel<T>(T[] keys, Func<T, Keyframe> key, float time)
        {
            return keys == null || keys.Length == 0 ? 1f : new AnimationCurve(keys.Select(key).ToArray()).Evaluate(time);
        }
    }
}
