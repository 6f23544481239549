// Stand-in for UnityEngine.CanvasGroup: alpha and interaction switches for a UI subtree.
using System.Globalization;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "CanvasGroup[alpha={0:F2} interactable={1}]", alpha, interactable);
    }
}
