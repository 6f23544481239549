// Stand-in for UnityEngine.UI.ExtensionsToggleGroup (Unity UI Extensions): keeps at most one of its registered toggles on and reports changes.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ExtensionsToggleGroup : UIBehaviour
    {
        public class ToggleGroupEvent : UnityEvent<bool>
        {
        }

        /// <summary>
        /// This stub has no allowSwitchOff option, so switching a toggle off always goes through
        /// and the group can end with none on. The library prevents that when allowSwitchOff is
        /// false.
        /// </summary>
        public ToggleGroupEvent onToggleGroupChanged = new ToggleGroupEvent();

        private readonly List<ExtensionsToggle> m_Toggles = new List<ExtensionsToggle>();

        public ExtensionsToggle SelectedToggle
        {
            get
            {
                foreach (ExtensionsToggle toggle in m_Toggles)
                {
                    if (toggle.isOn)
                    {
                        return toggle;
                    }
                }
                return null;
            }
        }

        public ExtensionsToggle FirstToggle
        {
            get { return m_Toggles.Count > 0 ? m_Toggles[0] : null; }
        }

        public void RegisterToggle(ExtensionsToggle toggle)
        {
            if (!m_Toggles.Contains(toggle))
            {
                m_Toggles.Add(toggle);
            }
        }

        public void UnregisterToggle(ExtensionsToggle toggle)
        {
            m_Toggles.Remove(toggle);
        }

        public void SetFirstToggle()
        {
            ExtensionsToggle first = FirstToggle;
            if (first != null)
            {
                first.isOn = true;
            }
        }

        public void ClearToggles()
        {
            m_Toggles.Clear();
        }

        public bool AnyTogglesOn()
        {
            return SelectedToggle != null;
        }

        // Called by a member toggle that was just switched on: switches the others off, then reports the change.
        internal void NotifyToggleOn(ExtensionsToggle toggle)
        {
            foreach (ExtensionsToggle other in m_Toggles.ToArray())
            {
                if (other != toggle)
                {
                    other.isOn = false;
                }
            }
            onToggleGroupChanged.Invoke(AnyTogglesOn());
        }
    }
}
