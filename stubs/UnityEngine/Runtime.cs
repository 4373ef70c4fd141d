// Stand-in for the Unity engine: time, screen, application, logs, player prefs, resources,
// renderers and materials, audio, particles and gizmos.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, levelLoadTime;
        public static float deltaTime { get; internal set; } = 1f / 60f;
        public static float time => (float)now;
        public static float timeSinceLevelLoad => (float)(now - levelLoadTime);
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields, fixed at 1280 by 720 and writable by any caller. Unity reads
        /// them from the display and does not allow them to be assigned.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Engine.Log("Warning: " + message);
    }

    public enum SystemLanguage { English, German, French, Italian, Japanese, Unknown }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) => Engine.RequestLoad(name, null);
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var async = new AsyncOperation();
            Engine.RequestLoad(name, async);
            return async;
        }
        public static void Quit() { Engine.Log("Application.Quit"); Engine.QuitRequested = true; }
        /// <summary>
        /// Only writes the address to the log. Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Log("OpenURL: " + url);
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "en" => SystemLanguage.English,
            "de" => SystemLanguage.German,
            "fr" => SystemLanguage.French,
            "it" => SystemLanguage.Italian,
            "ja" => SystemLanguage.Japanese,
            _ => SystemLanguage.Unknown,
        };
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A real key/value store; the host loads it from a file at start and saves it at quit.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        public static IEnumerable<KeyValuePair<string, object>> All => values;

        /// <summary>The file holds each key with its type: {"key": ["i", "5"]}.</summary>
        public static void LoadFrom(string path)
        {
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (var e in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)))
                values[e.Key] = e.Value[0] == "i" ? int.Parse(e.Value[1], CultureInfo.InvariantCulture)
                    : e.Value[0] == "f" ? float.Parse(e.Value[1], CultureInfo.InvariantCulture) : (object)e.Value[1];
        }
        public static void SaveTo(string path) => File.WriteAllText(path, JsonSerializer.Serialize(values.ToDictionary(e => e.Key,
            e => new[] { e.Value is int ? "i" : e.Value is float ? "f" : "s", Convert.ToString(e.Value, CultureInfo.InvariantCulture) })));
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Font : Object { }

    public static class Resources
    {
        /// <summary>The folder of placeholder art; found above the program's folder unless the host sets it.</summary>
        public static string Folder = FindFolder();
        static string FindFolder()
        {
            for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return Path.Combine(d.FullName, "Resources");
            return "Resources";
        }
        /// <summary>
        /// Only .png files under Folder are found, and each comes back as an empty Texture2D named
        /// by its path. Unity's Resources.Load returns any asset type found in a Resources folder.
        /// </summary>
        public static Object Load(string path) => File.Exists(Path.Combine(Folder, path + ".png")) ? new Texture2D { name = path } : null;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();
        public Material(string name) { this.name = name; colors["_Color"] = Color.white; }
        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            textureOffsets = new Dictionary<string, Vector2>(source.textureOffsets);
        }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string property) => colors.TryGetValue(property, out var c) ? c : Color.black;
        public void SetColor(string property, Color value) => colors[property] = value;
        public void SetTextureOffset(string property, Vector2 offset) => textureOffsets[property] = offset;
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
        HashSet<Material> ownCopies = new HashSet<Material>();
        internal override void OnCloned() { ownCopies = new HashSet<Material>(); sharedMaterials = (Material[])sharedMaterials.Clone(); }

        Material Own(int i)
        {
            var m = sharedMaterials[i];
            if (m == null || ownCopies.Contains(m)) return m;
            var copy = new Material(m) { name = m.name + " (Instance)" };
            ownCopies.Add(copy);
            return sharedMaterials[i] = copy;
        }
        /// <summary>The first read gives this renderer its own copy; an assignment sets it.</summary>
        public Material material
        {
            get => sharedMaterials.Length == 0 ? null : Own(0);
            set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
        }
        public Material sharedMaterial { get => sharedMaterials.FirstOrDefault(); set => material = value; }
        public Material[] materials
        {
            get { for (int i = 0; i < sharedMaterials.Length; i++) Own(i); return (Material[])sharedMaterials.Clone(); }
            set => sharedMaterials = (Material[])value.Clone();
        }
    }
    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { }

    public class AudioClip : Object
    {
        public float length { get; }
        /// <summary>Host side: a blank clip of the given length.</summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Plays nothing; it only keeps time: it is playing until its clip's length has passed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, mute, playOnAwake = true;
        double startedAt = double.NaN;
        public int playCount { get; private set; }
        void Awake() { if (playOnAwake && clip != null) Play(); }
        public void Play() { startedAt = Time.now; playCount++; }
        public void Stop() => startedAt = double.NaN;
        public bool isPlaying => !double.IsNaN(startedAt) && clip != null && (loop || Time.now - startedAt < clip.length);
        internal override void OnCloned() { startedAt = double.NaN; playCount = 0; }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true, loop;
        public float duration = 1f;
        double startedAt = double.NaN;
        /// <summary>
        /// Starts on every wake. Unity starts a particle system on wake only when its play-on-awake
        /// option is set.
        /// </summary>
        void Awake() => Play(false);
        public void Play(bool withChildren)
        {
            foreach (var ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) ps.startedAt = Time.now;
        }
        bool Alive => !double.IsNaN(startedAt) && (loop || Time.now - startedAt < duration);
        /// <summary>Alive while playing and looping, or within its duration.</summary>
        public bool IsAlive(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>().Any(ps => ps.Alive) : Alive;
        internal override void OnCloned() => startedAt = double.NaN;
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    /// <summary>Records what is drawn, for the host's gizmos listing.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static readonly List<string> Drawn = new List<string>();
        static string C => $"RGBA({color.r:0.##}, {color.g:0.##}, {color.b:0.##}, {color.a:0.##})";
        public static void DrawSphere(Vector3 center, float radius) => Drawn.Add($"sphere {center} r={radius:0.##} {C}");
        public static void DrawWireCube(Vector3 center, Vector3 size) => Drawn.Add($"wirecube {center} size={size} {C}");
        public static void DrawLine(Vector3 from, Vector3 to) => Drawn.Add($"line {from} -> {to} {C}");
    }
}
