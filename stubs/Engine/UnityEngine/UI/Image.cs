// Stand-in for UnityEngine.UI.Image (Unity UI): holds the sprite and fill amount; nothing is drawn.
using System.Globalization;

namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        private Sprite m_Sprite;
        private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            // The stub stores the value as given, unlike Unity's Image, which clamps fillAmount to
            // the range 0 to 1.
            set { m_FillAmount = value; }
        }

        public override string ToString()
        {
            string spriteName = m_Sprite != null ? m_Sprite.name : "none";
            string fill = m_FillAmount.ToString("0.00", CultureInfo.InvariantCulture);
            return $"Image[sprite={spriteName} fill={fill} enabled={enabled}]";
        }
    }
}
