// Stand-in for TMPro.TextMeshProUGUI (TextMesh Pro): a UI text label; the text is kept, not rendered.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
        public override string ToString()
        {
            string result = $"TextMeshProUGUI[\"{text}\"]";
            return enabled ? result : result + " (disabled)";
        }
    }
}
