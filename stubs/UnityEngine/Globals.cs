// Stand-in for the Unity engine (UnityEngine): Time, Application, Debug, PlayerPrefs, Input, Screen,
// SystemInfo, QualitySettings, GUIUtility and the attributes the scripts carry. The current directory
// is the Unity project root.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return Engine.s_time; } }
        public static float deltaTime { get { return Engine.FrameTime * Engine.s_timeScale; } }
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
        public static float timeScale { get { return Engine.s_timeScale; } set { Engine.s_timeScale = value; } }
        public static int frameCount { get { return Engine.s_frame; } }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16,
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        static string Root { get { return Directory.GetCurrentDirectory().Replace("\\", "/"); } }
        public static string dataPath { get { return Root + "/Assets"; } }
        public static string streamingAssetsPath { get { return Root + "/Assets/StreamingAssets"; } }
        public static string persistentDataPath
        {
            get { var p = Root + "/Library/Persistent"; Directory.CreateDirectory(p); return p; }
        }
        /// <summary>
        /// This is always LinuxPlayer, whatever the machine, while Unity reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// This always reports a local-area connection, while Unity reports the device's current
        /// network state.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        /// <summary>
        /// This only sets a flag, while the Unity player quits the application.
        /// </summary>
        public static void Quit() { Engine.s_quit = true; }
        /// <summary>There is no browser: the address is logged.</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Debug
    {
        static readonly object s_lock = new object();
        static void Write(string prefix, object message)
        {
            lock (s_lock) Console.Out.WriteLine(prefix + (message ?? "Null"));
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
    }

    /// <summary>Kept in a JSON file under persistentDataPath, written on each change.</summary>
    public static class PlayerPrefs
    {
        static string s_file;
        static Dictionary<string, string> s_values;
        static readonly object s_lock = new object();

        static Dictionary<string, string> Values
        {
            get
            {
                var file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (s_values == null || file != s_file)
                {
                    s_file = file;
                    s_values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return s_values;
            }
        }
        static string Get(string key) { lock (s_lock) return Values.TryGetValue(key, out var v) ? v : null; }
        static void Set(string key, string value) { lock (s_lock) { Values[key] = value; Save(); } }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { var v = Get(key); return v != null && v.StartsWith("s:") ? v.Substring(2) : defaultValue; }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            var v = Get(key); return v != null && v.StartsWith("f:") ? float.Parse(v.Substring(2), System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void Save()
        {
            lock (s_lock) if (s_values != null && s_file != null) File.WriteAllText(s_file, JsonSerializer.Serialize(s_values));
        }
    }

    public enum KeyCode { None = 0, Space = 32 }

    /// <summary>There is no input device: no key is down; the pointer position can be set by a caller.</summary>
    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) { return false; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
    }

    public static class SystemInfo
    {
        /// <summary>This machine's id (/etc/machine-id), else its name.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName; }
        }
    }

    public static class QualitySettings
    {
        static int s_level;
        public static int antiAliasing { get; set; }
        public static void SetQualityLevel(int index) { s_level = index; }
        /// <summary>
        /// applyExpensiveChanges is ignored and only the index is stored, while Unity applies the
        /// chosen level's settings.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_level = index; }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// This is a plain string held in memory, while Unity reads and writes the system
        /// clipboard.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = "";
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
        {
            m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3;
        }
    }
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
        public AddComponentMenu(string menuName, int order) { }
    }
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
        public int order { get; set; }
    }
    public sealed class DisallowMultipleComponent : Attribute { }
}

// Imported by the scripts; there is no profiler.
namespace UnityEngine.Profiling
{
}
