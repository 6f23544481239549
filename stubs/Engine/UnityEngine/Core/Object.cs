// Stand-in for UnityEngine.Object: names, Instantiate/Destroy and Unity's null rule (a destroyed object == null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool destroyed;

        // A component's name is its GameObject's, as in Unity.
        public string name
        {
            get => this is Component c && c.gameObject is GameObject go ? go.name : _name;
            set { if (this is Component c && c.gameObject is GameObject go) go.name = value; else _name = value; }
        }

        private static bool IsNull(Object o) => o is null || o.destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => $"{name} ({GetType().Name})";

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {
                // A shallow copy: reference fields such as lists stay shared with the original,
                // while Unity's Instantiate gives the copy its own serialized data.
                var copy = (T)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            clone.transform.SetParent(parent, worldPositionStays);
            clone.SetActive(source.activeSelf);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name);
            clone.SetActiveSilently(false);
            map[source] = clone;
            foreach (Component c in source.components)
            {
                Component copy;
                if (c is Transform t)
                {
                    if (t is RectTransform)
                        clone.AddComponentRaw(typeof(RectTransform));
                    copy = clone.transform;
                    t.CopyValuesTo(clone.transform);
                }
                else
                    copy = clone.AddComponentRaw(c.GetType());
                if (c is Behaviour b)
                    ((Behaviour)copy).SetEnabledSilently(b.enabled);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.SetParent(clone.transform, false);
                childClone.SetActiveSilently(child.gameObject.activeSelf);
            }
            return clone;
        }

        // Copies what Unity would serialize: public or [SerializeField] fields of the game's types,
        // every field of the stand-in's own component types; references into the cloned tree are remapped.
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField)) || type.Assembly == typeof(Object).Assembly;
                    if (!serialized || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)))
                        continue;
                    // Remap copies only Object references and lists of Objects. Any other list,
                    // array or class value is assigned as is, so clone and original share it,
                    // while Unity's clone gets separate serialized copies. Fields Unity skips,
                    // such as public dictionaries, are copied here too.
                    field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is IList list && (value is Array || value.GetType().IsGenericType)
                && value.GetType() is var listType
                && typeof(Object).IsAssignableFrom(listType.IsArray ? listType.GetElementType() : listType.GetGenericArguments()[0]))
            {
                IList copy = listType.IsArray ? Array.CreateInstance(listType.GetElementType(), list.Count) : (IList)Activator.CreateInstance(listType);
                for (int i = 0; i < list.Count; i++)
                {
                    if (listType.IsArray)
                        copy[i] = Remap(list[i], map);
                    else
                        copy.Add(Remap(list[i], map));
                }
                return copy;
            }
            return value;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj))
                return;
            StandIn.ScheduleDestroy(obj, Time.time + t);
        }

        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => (T)FindObjectsOfType(typeof(T), includeInactive).FirstOrDefault();

        /// <summary>
        /// Only components are returned, so asking for GameObject finds nothing here, while Unity's
        /// FindObjectsOfType also returns GameObjects.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            return StandIn.sceneObjects.ToArray().Where(go => !go.destroyed && (includeInactive || go.activeInHierarchy))
                .SelectMany(go => go.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }
    }
}
