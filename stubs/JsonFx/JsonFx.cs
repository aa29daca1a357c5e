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

namespace AssemblyCSharp
{
    // TeenPattiController.cs imports both JsonFx and LitJson, and both name a JsonWriter and a JsonReader.
    // A type of the file's own namespace comes before both imports, so there these names mean JsonFx's.
    public class JsonWriter : Pathfinding.Serialization.JsonFx.JsonWriter { }

    public class JsonReader : Pathfinding.Serialization.JsonFx.JsonReader { }
}
