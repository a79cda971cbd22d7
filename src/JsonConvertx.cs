using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

public static class JsonConvertx
{
    static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new EngineFieldsResolver() };

    public static string SerializeObject(object value)
    {
        return JsonConvert.SerializeObject(value, Settings);
    }

    public static T DeserializeObject<T>(string json)
    {
        return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json, Settings);
    }

    // Engine value types (Vector3, Quaternion, Color...) keep only their public fields, not computed properties.
    class EngineFieldsResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type type)
        {
            if (type.IsValueType && type.Namespace == "UnityEngine")
            {
                return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>().ToList();
            }
            return base.GetSerializableMembers(type);
        }
    }
}
