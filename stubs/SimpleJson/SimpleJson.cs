// Stand-in for the SimpleJson source library that DevLib.cs calls: only DeserializeObject<T> and
// JsonObject, with the parsing handed on to Newtonsoft.Json.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace DevLib.Utilities
{
    /// <summary>
    /// A parsed JSON object; nested objects are JsonObjects too.
    /// </summary>
    public class JsonObject : Dictionary<string, object>
    {
    }

    public static class SimpleJson
    {
        public static T DeserializeObject<T>(string json)
        {
            return (T)ToObject(JToken.Parse(json));
        }

        private static object ToObject(JToken token)
        {
            switch (token)
            {
                case JObject jObject:
                    var result = new JsonObject();
                    foreach (var property in jObject.Properties())
                    {
                        result[property.Name] = ToObject(property.Value);
                    }

                    return result;
                case JArray jArray:
                    return jArray.Select(ToObject).ToList();
                default:
                    return ((JValue)token).Value;
            }
        }
    }
}
