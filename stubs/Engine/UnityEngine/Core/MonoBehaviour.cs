// Stand-in for UnityEngine.MonoBehaviour: a script whose Awake/OnEnable/Start/Update/OnDisable/OnDestroy are
// called by name (see StandIn), and which runs coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        // True between the OnEnable and OnDisable calls.
        internal bool live;

        public Coroutine StartCoroutine(IEnumerator routine) => StandIn.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine) => StandIn.StopCoroutine(routine);
    }
}
