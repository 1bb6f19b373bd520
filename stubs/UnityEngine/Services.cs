// Stand-in for the Unity engine (UnityEngine.dll): the engine's services. PlayerPrefs are kept in
// memory; logs, scene loads, opened URLs, quality changes, gizmos and GUI labels are printed;
// SystemInfo.graphicsMemorySize is read from the GRAPHICS_MEMORY_MB environment variable so each
// quality tier can be tried.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("ERROR " + message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("[url] opens " + url);
    }

    public static class SystemInfo
    {
        /// <summary>
        /// When GRAPHICS_MEMORY_MB is unset or not a whole number this stub reports 2048 MB, unlike
        /// Unity, which reports the device's own video memory.
        /// </summary>
        public static int graphicsMemorySize =>
            int.TryParse(Environment.GetEnvironmentVariable("GRAPHICS_MEMORY_MB"), out int mb) ? mb : 2048;
    }

    public static class QualitySettings
    {
        static int level;
        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index)
        {
            level = index;
            Debug.Log("[quality] level " + index);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        static void Draw(string shape, Vector3 center, object size) => Debug.Log("[gizmo] " + shape + " at " + center + " size " + size + " " + color);
        public static void DrawCube(Vector3 center, Vector3 size) => Draw("cube", center, size);
        public static void DrawWireCube(Vector3 center, Vector3 size) => Draw("wire cube", center, size);
        public static void DrawSphere(Vector3 center, float radius) => Draw("sphere", center, radius);
        public static void DrawWireSphere(Vector3 center, float radius) => Draw("wire sphere", center, radius);
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) =>
            Debug.Log(string.Format("[gui] label at ({0}, {1}) size {2}: {3}", position.x, position.y, style.fontSize, text));
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json here writes public properties as well as the public fields
        /// IncludeFields adds, unlike Unity's JsonUtility, which does not write properties.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            // The active scene changes at once in this stub; Unity completes LoadScene in the next
            // frame, and a scene loaded by name keeps its real build index there, not -1.
            active = new Scene { name = sceneName, buildIndex = -1 };
            Debug.Log("[scene] loads " + sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            active = new Scene { name = "", buildIndex = sceneBuildIndex };
            Debug.Log("[scene] loads build index " + sceneBuildIndex);
        }
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>Stand-in for Unity Analytics: prints each event.</summary>
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) => Debug.Log("[UnityAnalytics] " + customEventName);

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Debug.Log("[UnityAnalytics] " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
    }
}
