// Stand-in for UnityEngine's JsonUtility (Unity engine), on Newtonsoft.Json.
using System;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static partial class JsonUtility
    {
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new EmptyCollections() };

        /// <summary>
        /// Json.NET here also fills properties, dictionaries and top-level arrays, which Unity's
        /// JsonUtility ignores or rejects.
        /// </summary>
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, Settings); }

        // As in Unity, an array or list field missing from the JSON is empty, not null.
        class EmptyCollections : DefaultContractResolver
        {
            protected override JsonObjectContract CreateObjectContract(Type type)
            {
                var contract = base.CreateObjectContract(type);
                contract.OnDeserializedCallbacks.Add((o, context) =>
                {
                    foreach (var property in contract.Properties)
                    {
                        var t = property.PropertyType;
                        if (typeof(IList).IsAssignableFrom(t) && property.Writable && property.ValueProvider.GetValue(o) == null)
                        {
                            property.ValueProvider.SetValue(o, t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t));
                        }
                    }
                });
                return contract;
            }
        }
    }
}
