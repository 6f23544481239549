// Stand-in for UnityEngine.Events.UnityEvent: a list of parameterless listeners called in the order they were added.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Listeners.Add(call);
        }

        public void Invoke()
        {
            // A copy, so listeners may add or remove listeners while being called.
            foreach (UnityAction listener in m_Listeners.ToArray())
            {
                listener?.Invoke();
            }
        }
    }
}
