// Stand-in for UnityEngine.JsonUtility, through Newtonsoft.Json with Unity's rules: public or [SerializeField]
// fields only (no properties), no dictionaries, no scene references, own types only when [Serializable].
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
        };

        /// <summary>
        /// Newtonsoft also reads a top-level array or primitive into T, while Unity's JsonUtility
        /// accepts only a JSON object at the top.
        /// </summary>
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);

        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, settings);

        public static string ToJson(object obj, bool prettyPrint) => JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);

        private sealed class FieldResolver : DefaultContractResolver
        {
            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                var properties = new List<JsonProperty>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.IsDefined(typeof(NonSerializedAttribute)) || !Serializable(field.FieldType))
                            continue;
                        JsonProperty property = CreateProperty(field, memberSerialization);
                        property.Readable = property.Writable = true;
                        properties.Add(property);
                    }
                }
                return properties;
            }

            private static bool Serializable(Type type)
            {
                // Only one level of array or List is unwrapped, so a list of lists passes this
                // check here, though Unity's serializer skips nested collections.
                Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : type;
                // A class or struct of the game's own is serialized only when it is marked [Serializable].
                bool own = element.Assembly != typeof(object).Assembly && element.Assembly != typeof(Object).Assembly && !element.IsEnum && !typeof(Object).IsAssignableFrom(element);
                return !typeof(IDictionary).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(element) && element != typeof(GameObject)
                    && (!own || element.IsDefined(typeof(SerializableAttribute), false));
            }
        }
    }
}
