// Stand-in for TMPro.TMP_Text (TextMesh Pro): the base of text components; holds the text string only.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        private string m_Text = string.Empty;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
