// Stand-in only (no Unity counterpart): the driver that does what Unity's player loop and scene loading do.
// Frame/Frames/Until run the loop, Spawn builds a scene object, Reset clears everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class StandIn
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
        private static readonly List<Task> pending = new List<Task>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static int frame;

        public static void Frame(float dt = 1f / 60f)
        {
            WaitForRequests();
            frame++;
            Time.deltaTime = dt;
            Time.time += dt;
            // Real time here advances only by the simulated step, so it moves exactly as Time.time
            // does; in Unity it follows the wall clock.
            Time.realtimeSinceStartup += dt;

            MonoBehaviour[] live = LiveBehaviours();
            foreach (MonoBehaviour behaviour in live)
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    if (Send(behaviour, "Start") is IEnumerator routine)
                        behaviour.StartCoroutine(routine);
                }
            }
            // Only Update is sent each frame; Unity's loop also calls FixedUpdate and LateUpdate,
            // which are never called here.
            foreach (MonoBehaviour behaviour in live)
                if (behaviour.live)
                    Send(behaviour, "Update");

            StepCoroutines(false);
            StepCoroutines(true);
            RunDestroys();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        // Runs frames until the condition holds; false if it still does not after maxFrames.
        public static bool Until(Func<bool> condition, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                    return true;
                Frame();
            }
            return condition();
        }

        public static void Reset()
        {
            WaitForRequests();
            foreach (GameObject go in sceneObjects.ToArray())
                if (go.transform.parent is null)
                    DestroyTree(go);
            sceneObjects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
            PlayerPrefs.Clear();
        }

        public static T Spawn<T>(string name, string json = null, Transform parent = null, bool active = true) where T : Component => (T)Spawn(typeof(T), name, json, parent, active);

        // What scene loading does: a new object holding the component (or, given onto, that object holding one more),
        // the references named in refs set to those objects, its other empty serialized references filled
        // with new child objects named after the fields (arrays get 4), a field ending in "Prefab" with an object
        // outside the scene, the given JSON values applied; then Awake and OnEnable run, unless it is left inactive
        // (as a scene saves a window not shown yet) until something activates it.
        public static Component Spawn(Type type, string name, string json = null, Transform parent = null, bool active = true, GameObject onto = null, IDictionary<string, GameObject> refs = null)
        {
            var go = onto ?? new GameObject(name);
            active = onto is null ? active : go.activeSelf;
            go.SetActiveSilently(false);
            if (onto is null)
                go.transform.SetParent(parent, false);
            Component component = go.AddComponent(type);
            foreach (var pair in refs ?? new Dictionary<string, GameObject>())
            {
                FieldInfo field = type.GetField(pair.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                field.SetValue(component, field.FieldType == typeof(GameObject) ? pair.Value : pair.Value.components.FirstOrDefault(field.FieldType.IsInstanceOfType));
            }
            // Unity leaves unassigned serialized references null, but here they are filled with
            // new objects before the JSON values are applied.
            FillReferences(go, 0);
            if (json != null)
                JsonUtility.FromJsonOverwrite(json, component);
            go.SetActive(active);
            return component;
        }

        private static void FillReferences(GameObject go, int depth)
        {
            if (depth > 4)
                return;
            foreach (Component component in go.components.ToArray())
            {
                if (component.GetType().Assembly == typeof(StandIn).Assembly)
                    continue;
                for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.IsDefined(typeof(NonSerializedAttribute)) || field.GetValue(component) != null)
                            continue;
                        Type fieldType = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
                        if (fieldType != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(fieldType) || fieldType.IsAbstract))
                            continue;
                        if (field.FieldType.IsArray)
                        {
                            Array array = Array.CreateInstance(fieldType, 4);
                            for (int i = 0; i < 4; i++)
                                array.SetValue(NewReference(fieldType, field.Name + i, go, false, depth), i);
                            field.SetValue(component, array);
                        }
                        else
                            field.SetValue(component, NewReference(fieldType, field.Name, go, field.Name.EndsWith("Prefab"), depth));
                    }
                }
            }
        }

        private static Object NewReference(Type type, string name, GameObject owner, bool prefab, int depth)
        {
            var go = new GameObject(name);
            if (prefab)
            {
                go.inScene = false;
                sceneObjects.Remove(go);
            }
            else
                go.transform.SetParent(owner.transform, false);
            Component component = type == typeof(GameObject) ? null : type == typeof(Transform) ? go.transform : go.AddComponent(type);
            FillReferences(go, depth + 1);
            return component ?? (Object)go;
        }

        // Waits for the web requests already sent, so each completes within one frame.
        internal static void Track(Task request)
        {
            lock (pending)
                pending.Add(request);
        }

        private static void WaitForRequests()
        {
            Task[] tasks;
            lock (pending)
            {
                tasks = pending.ToArray();
                pending.Clear();
            }
            try
            {
                Task.WaitAll(tasks);
            }
            catch (AggregateException)
            {
                // Each request reports its own failure.
            }
        }

        private static MonoBehaviour[] LiveBehaviours() =>
            sceneObjects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.live).ToArray();

        // Calls a message method by name, private or not, as Unity does; exceptions are logged.
        internal static object Send(MonoBehaviour target, string message)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.live && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.live = true;
                Send(behaviour, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour behaviour, bool objectDeactivated)
        {
            if (objectDeactivated)
                coroutines.RemoveAll(c => c.owner == (object)behaviour);
            if (!behaviour.live)
                return;
            behaviour.live = false;
            Send(behaviour, "OnDisable");
        }

        // Runs Awake/OnEnable or OnDisable through a subtree whose activeInHierarchy changed.
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool active = go.activeInHierarchy;
            if (active == wasActive)
                return;
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (go.activeInHierarchy != active)
                    return;
                if (active)
                    Enable(behaviour);
                else
                    Disable(behaviour, true);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    ActiveChanged(child.gameObject, wasActive);
        }

        internal static void ScheduleDestroy(Object target, float time)
        {
            destroyQueue.Add((target, time));
        }

        private static void RunDestroys()
        {
            foreach (var entry in destroyQueue.Where(d => d.time <= Time.time).ToArray())
            {
                destroyQueue.Remove(entry);
                if (entry.target == null)
                    continue;
                if (entry.target is GameObject go)
                    DestroyTree(go);
                else if (entry.target is Component component)
                    DestroyComponent(component);
                else
                    entry.target.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            if (go.destroyed)
                return;
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component component in go.components.ToArray())
                if (!(component is Transform))
                    DestroyComponent(component);
            go.transform.parentTransform?.children.Remove(go.transform);
            go.transform.parentTransform = null;
            go.transform.destroyed = true;
            go.destroyed = true;
            sceneObjects.Remove(go);
        }

        private static void DestroyComponent(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                Disable(behaviour, true);
                if (behaviour.awoken)
                    Send(behaviour, "OnDestroy");
            }
            component.gameObject.components.Remove(component);
            component.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine == null)
                return;
            coroutine.done = true;
            coroutines.Remove(coroutine);
        }

        private static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
                if (!coroutine.done && coroutines.Contains(coroutine) && Ready(coroutine, endOfFrame))
                    Advance(coroutine);
        }

        private static bool Ready(Coroutine coroutine, bool endOfFrame)
        {
            switch (coroutine.waitingOn)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame;
                case WaitForSeconds _:
                    return Time.time >= coroutine.resumeAt;
                case Coroutine other:
                    return other.done;
                case AsyncOperation operation:
                    return operation.isDone;
                default:
                    return !endOfFrame && frame > coroutine.yieldFrame;
            }
        }

        // Runs the coroutine until its next yield; a yielded IEnumerator runs nested until it ends.
        private static void Advance(Coroutine coroutine)
        {
            while (coroutine.stack.Count > 0)
            {
                IEnumerator top = coroutine.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    StopCoroutine(coroutine);
                    return;
                }
                if (!more)
                {
                    coroutine.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    coroutine.stack.Push(nested);
                    continue;
                }
                coroutine.waitingOn = current;
                coroutine.yieldFrame = frame;
                if (current is WaitForSeconds wait)
                    coroutine.resumeAt = Time.time + wait.seconds;
                return;
            }
            StopCoroutine(coroutine);
        }
    }
}
