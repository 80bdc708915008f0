/*
 * Thin wrappers over Json.NET with default settings: members marked JsonIgnore are left out, and a
 * reference loop makes serialization throw.
 */
using Newtonsoft.Json;

namespace EvvoNor.Enity
{
    /// <summary>
    /// JSON序列化
    /// </summary>
    public static class JSONHelper
    {
        public static string ToJSON(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T ToObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
