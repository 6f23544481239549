// Stand-in for TMPro.TMP_InputField (TextMesh Pro): an editable text field; a host types by setting text, which raises onValueChanged.
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public OnChangeEvent onValueChanged = new OnChangeEvent();

        private string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == value)
                {
                    return;
                }
                m_Text = value;
                onValueChanged.Invoke(m_Text);
            }
        }

        public override string ToString()
        {
            return $"TMP_InputField[text=\"{m_Text}\" interactable={interactable}]";
        }
    }
}
