// Stand-in for UnityEngine.RectTransform: a Transform with UI layout values; the anchored position is the
// local position.
using System.Globalization;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector3 anchoredPosition3D
        {
            get => localPosition;
            set => localPosition = value;
        }

        internal override void CopyValuesTo(Transform other)
        {
            base.CopyValuesTo(other);
            if (other is RectTransform rect)
            {
                rect.pivot = pivot;
                rect.anchorMin = anchorMin;
                rect.anchorMax = anchorMax;
                rect.sizeDelta = sizeDelta;
            }
        }

        /// <summary>
        /// Unity's ToString gives the object's name and type; this one prints the position and the
        /// x scale instead.
        /// </summary>
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RectTransform[pos={0} scale={1:F2}]", anchoredPosition, localScale.x);
    }
}
