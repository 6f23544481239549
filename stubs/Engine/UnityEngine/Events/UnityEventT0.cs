// Stand-in for UnityEngine.Events.UnityEvent<T0>: a list of one-argument listeners called in the order they were added.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_Listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            // A copy, so listeners may add or remove listeners while being called.
            foreach (UnityAction<T0> listener in m_Listeners.ToArray())
            {
                listener?.Invoke(arg0);
            }
        }
    }
}
