// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (value == _enabled)
                    return;
                _enabled = value;
                if (this is MonoBehaviour behaviour && gameObject.activeInHierarchy)
                {
                    if (value)
                        StandIn.Enable(behaviour);
                    else
                        StandIn.Disable(behaviour, false);
                }
            }
        }

        internal void SetEnabledSilently(bool value) => _enabled = value;
    }
}
