// Stand-in for UnityEngine.UI.RawImage (Unity UI): holds the texture and colour; nothing is drawn.
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
        private Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }

        public override string ToString()
        {
            string textureName = m_Texture != null ? m_Texture.name : "none";
            return $"RawImage[texture={textureName} color={color}]";
        }
    }
}
