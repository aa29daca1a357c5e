// Stand-in for OneSignalPush.MiniJSON (the JSON reader and writer bundled with the OneSignal SDK): objects
// read as Dictionary<string, object>, arrays as List<object>, numbers as long or double, through Newtonsoft.Json.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OneSignalPush.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return Plain(JToken.ReadFrom(reader));
        }

        public static string Serialize(object obj) { return JsonConvert.SerializeObject(obj); }

        static object Plain(JToken token)
        {
            if (token is JObject o) return o.Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
            if (token is JArray a) return a.Select(Plain).ToList();
            return ((JValue)token).Value;
        }
    }
}
