// Stand-in for Unity (not rebuilt): the static services the scripts call (log, clock, device, saved
// settings, resources, JSON) and the plain assets and components that only keep their state. There is no
// network: a web request (WWW) is done at once and its texture is a blank placeholder named by the address.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's runtime services for a run with no device or network: each log line is
    /// written to the engine's output and then passed to a copy of the registered callbacks. The
    /// clock adds each step, scaled by timeScale, to a double total. Saved settings live in a
    /// dictionary for the run only.
    /// </summary>
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public enum KeyCode { None = 0, Escape = 27 }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Debug
    {
        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogException(Exception exception) { Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace); }

        static void Write(object message, LogType type, string stackTrace = "")
        {
            string text = message == null ? "Null" : message.ToString();
            Engine.Output.WriteLine(type == LogType.Log ? text : type + ": " + text);
            foreach (Application.LogCallback callback in Application.logCallbacks.ToList()) callback(text, stackTrace ?? "", type);
        }
    }

    public static class Time
    {
        static double elapsed;   // summed in double: a float sum of 0.02 s steps is 1% behind after four hours

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get { return Engine.FrameStep; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            elapsed += deltaTime;
            time = (float)elapsed;
            frameCount++;
        }

        internal static void Reset()
        {
            time = deltaTime = 0f;
            elapsed = 0;
            timeScale = 1f;
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static readonly List<LogCallback> logCallbacks = new List<LogCallback>();

        /// <summary>The game is an Android build.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// The version and identifier are fixed here, where Unity returns the values set for the
        /// build.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static string identifier { get { return "local.teenpatti"; } }
        public static bool isEditor { get { return false; } }

        /// <summary>A folder of the run's own, made on first use and removed when the run ends.</summary>
        public static string persistentDataPath { get { return dataPath.Value; } }
        static readonly Lazy<string> dataPath = new Lazy<string>(() =>
        {
            string path = System.IO.Directory.CreateTempSubdirectory("persistentDataPath-").FullName;
            AppDomain.CurrentDomain.ProcessExit += (sender, args) => System.IO.Directory.Delete(path, true);
            return path;
        });

        public static void OpenURL(string url) { Engine.Output.WriteLine("Application.OpenURL: " + url); }

        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallbacks.Clear();
            if (handler != null) logCallbacks.Add(handler);
        }
    }

    public static class SystemInfo
    {
        /// <summary>The device's id: the setting UNITY_DEVICE_ID, else one fixed id.</summary>
        public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("UNITY_DEVICE_ID") ?? "device-0001"; } }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Handheld
    {
        /// <summary>
        /// Writes a line to the run's output instead of vibrating the device, as Unity does.
        /// </summary>
        public static void Vibrate() { Engine.Output.WriteLine("Handheld.Vibrate"); }
    }

    public static class Input
    {
        /// <summary>
        /// Always false in this stub, where Unity reports whether the key was released this frame.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return false; }
    }

    /// <summary>Kept for the run, in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Empty in this stub; Unity writes the settings to disk, while here they are lost when the
        /// run ends.
        /// </summary>
        public static void Save() { }
    }

    /// <summary>Assets are blank placeholders named by their path.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            // Always makes a new asset, where Unity returns null when nothing exists at the path.
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = path;
            return asset;
        }

        /// <summary>
        /// Always gives a Texture2D, where Unity returns whatever kind of asset is stored at the
        /// path.
        /// </summary>
        public static Object Load(string path) { return Load<Texture2D>(path); }
    }

    /// <summary>A blank placeholder, one pixel square.</summary>
    public class Texture : Object
    {
        /// <summary>
        /// Fixed at one pixel in this stub, where Unity reports the image's real size.
        /// </summary>
        public int width { get { return 1; } }
        public int height { get { return 1; } }
    }

    /// <summary>A web request with no network: done at once, with a blank texture named by its address.</summary>
    public sealed class WWW
    {
        public WWW(string url) { texture = Resources.Load<Texture2D>(url); }
        public Texture2D texture { get; private set; }
        public string error { get { return null; } }
    }

    public sealed class Texture2D : Texture { }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect textureRect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, textureRect = rect, pivot = pivot, name = texture == null ? "" : texture.name };
        }
    }

    public class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public sealed class Canvas : Behaviour { }

    public sealed class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true once set in this stub, where Unity's turns false when a clip that
        /// does not loop ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    /// <summary>Plays no clip: Play names the state and fires the clip events the scene set-up gave it.</summary>
    public class Animator : Behaviour
    {
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
            Engine.FireClipEvents(this, stateName);
        }

        public void StopPlayback() { }
    }

    /// <summary>Reads and writes public fields and [SerializeField] ones, not properties, through Newtonsoft.Json.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            MissingMemberHandling = MissingMemberHandling.Ignore,
        };

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return default(T);
            try { return JsonConvert.DeserializeObject<T>(json, settings); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
        }

        public static string ToJson(object obj) { return obj == null ? "" : JsonConvert.SerializeObject(obj, settings); }

        sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var fields = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                    fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))));
                return fields;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>Replaces the scene at the end of the frame; DontDestroyOnLoad objects stay.</summary>
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

        /// <summary>
        /// The mode is ignored: an additive load still replaces the scene here, unlike Unity, which
        /// adds the new scene beside the open one.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            Engine.LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        /// <summary>
        /// Sends nothing and always reports Ok, where Unity sends the event to its analytics
        /// service.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) { return AnalyticsResult.Ok; }
    }
}
