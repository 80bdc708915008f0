// Stand-in for JAppToolKit.Runtimes.ApplicationFactory (outside library, not served on NuGet): JSON text of an
// object and back, handed on to Newtonsoft.Json.
using System;
using Newtonsoft.Json;

namespace JAppToolKit.Runtimes
{
    public static class ApplicationFactory
    {
        public static string JSerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static object JDeserializeObject(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type);
        }
    }
}
