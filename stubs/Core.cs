// Stand-in for the Unity engine: values, time, input, saved preferences, JSON, resources, animation
// and remote settings, at their plainest. Not the engine itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0f, 0f);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0f) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 size => new Vector2(width, height);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        /// <summary>Advanced by the host's frame step, so runs are repeatable.</summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Input
    {
        internal static bool tapped;
        /// <summary>
        /// Only button 0 can report a release here; Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonUp(int button) => button == 0 && tapped;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
    }

    /// <summary>JSON of public fields, as the engine writes it.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        if (info.Kind != JsonTypeInfoKind.Object)
                            return;
                        foreach (JsonPropertyInfo p in info.Properties.Where(p => !(p.AttributeProvider is FieldInfo)).ToList())
                            info.Properties.Remove(p);
                    }
                }
            }
        };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }

    /// <summary>Reads the project's JSON files copied to Resources/ beside the program.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
                return null;
            string text = File.ReadAllText(file);
            T asset = typeof(T) == typeof(TextAsset) ? new TextAsset(text) as T : JsonUtility.FromJson<T>(text);
            asset.name = Path.GetFileName(path);
            return asset;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public class Sprite : Object { }
    public class AudioSource : Behaviour { }

    /// <summary>Keeps the triggers set; plays nothing.</summary>
    public class Animator : Behaviour
    {
        readonly HashSet<int> triggers = new HashSet<int>();
        public void SetTrigger(int id) => triggers.Add(id);
        /// <summary>
        /// This uses string.GetHashCode, which .NET randomizes per process; Unity's hash of a name
        /// is the same on every run.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();
        /// <summary>The host's part: whether a trigger was set.</summary>
        public bool WasTriggered(int id) => triggers.Contains(id);
    }

    /// <summary>Plays its clip from the moment it is created.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        readonly float startTime = Time.realtimeSinceStartup;
        public AnimationState this[string name] => name == clip.name ? new AnimationState { normalizedTime = (Time.realtimeSinceStartup - startTime) / clip.length } : null;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float normalizedTime { get; set; }
    }

    /// <summary>The remote configuration service's stand-in: the host hands it the values the service would deliver.</summary>
    public static class RemoteSettings
    {
        public static event Action Updated;
        internal static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? Convert.ToInt32(v) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) ? Convert.ToSingle(v) : defaultValue;

        internal static void Deliver(Dictionary<string, object> delivered)
        {
            values = delivered;
            Updated?.Invoke();
        }

        internal static void Reset()
        {
            values = new Dictionary<string, object>();
            Updated = null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class ExecuteInEditMode : Attribute { }
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
