// Stand-in for JsonFx as bundled with A* Pathfinding (Pathfinding.Serialization.JsonFx): Serialize and
// Deserialize hand on to Newtonsoft.Json, which reads and writes public fields and properties by their names.
using Newtonsoft.Json;

namespace Pathfinding.Serialization.JsonFx
{
    public class JsonWriter
    {
        public static string Serialize(object value) { return JsonConvert.SerializeObject(value); }
    }

    public class JsonReader
    {
        public static T Deserialize<T>(string value) { return JsonConvert.DeserializeObject<T>(value); }
    }
}
