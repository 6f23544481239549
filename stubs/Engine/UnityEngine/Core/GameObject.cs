// Stand-in for UnityEngine.GameObject: a named node with components, a transform and an active flag.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool _activeSelf = true;
        // False for prefab-like objects that live outside the scene: they never run.
        internal bool inScene = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            AddComponentRaw(typeof(Transform));
            StandIn.sceneObjects.Add(this);
        }

        public Transform transform { get; internal set; }

        public GameObject gameObject => this;

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => inScene && !destroyed && _activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == _activeSelf)
                return;
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            StandIn.ActiveChanged(this, wasActive);
        }

        internal void SetActiveSilently(bool value) => _activeSelf = value;

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);

        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(c => require.type.IsInstanceOfType(c)))
                    AddComponent(require.type);
            Component component = AddComponentRaw(type);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                StandIn.Enable(behaviour);
            return component;
        }

        // Creates and attaches a component without running its lifecycle. A RectTransform takes the
        // place of the plain Transform.
        internal Component AddComponentRaw(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            component.name = name;
            if (component is Transform t)
            {
                Transform old = transform;
                transform = t;
                if (old is null)
                    components.Add(t);
                else
                {
                    components[components.IndexOf(old)] = t;
                    old.HandOver(t);
                }
            }
            else
                components.Add(component);
            return component;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            found.AddRange(go.components.Where(c => c is T && !c.destroyed).Cast<T>());
            foreach (Transform child in go.transform.children.ToArray())
                Collect(child.gameObject, includeInactive, found);
        }

        /// <summary>
        /// Checks every ancestor whether it is active or not, while Unity's GetComponentInParent by
        /// default skips inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }
    }
}
