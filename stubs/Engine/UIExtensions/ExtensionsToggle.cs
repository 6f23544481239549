// Stand-in for UnityEngine.UI.ExtensionsToggle (Unity UI Extensions): an on/off toggle that can belong to an exclusive ExtensionsToggleGroup.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class ExtensionsToggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();

        private ExtensionsToggleGroup m_Group;
        private bool m_IsOn;

        public ExtensionsToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null && m_Group != value)
                {
                    m_Group.UnregisterToggle(this);
                }
                m_Group = value;
                if (m_Group != null)
                {
                    m_Group.RegisterToggle(this);
                }
            }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            // Nothing here reacts to pointer clicks, unlike the library's toggle, which flips when
            // clicked; only code sets the value.
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                if (m_IsOn && m_Group != null)
                {
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public override string ToString()
        {
            return $"ExtensionsToggle[isOn={m_IsOn} interactable={interactable}]";
        }
    }
}
