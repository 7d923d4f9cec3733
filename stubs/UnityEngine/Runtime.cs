// Stand-in for Unity's runtime services: Time, Debug, Application (scene loads), PlayerPrefs in
// memory, Resources, Screen and RenderSettings.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        static void Write(string kind, object message)
        {
            string line = kind + message;
            Host.Logs.Add(line);
            Console.WriteLine(line);
        }
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception ex) => Write("Exception: ", ex);
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Application
    {
        internal static string pendingLevel;
        public static string loadedLevelName { get; internal set; } = string.Empty;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) => pendingLevel = name;
        public static void LoadLevel(int index) => pendingLevel = index < Host.BuildScenes.Count ? Host.BuildScenes[index] : index.ToString();
        /// <summary>
        /// Only logs the address here, unlike Unity, which opens it in a browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        internal static void LoadNow()
        {
            string name = pendingLevel;
            pendingLevel = null;
            foreach (GameObject go in Engine.objects.Where(g => g.transform.parent == null && !g.keep).ToArray()) Engine.DestroyNow(go);
            Engine.destroyQueue.Clear();
            loadedLevelName = name;
            if (Host.SceneBuilders.TryGetValue(name, out Action build)) build();
        }
    }

    /// <summary>
    /// Values live in this dictionary for the process only, unlike Unity's PlayerPrefs, which are
    /// saved to disk.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>A path nothing was registered under gives a blank placeholder object, as no art exists here.</summary>
        public static Object Load(string path)
        {
            if (!assets.TryGetValue(path, out Object o))
                assets[path] = o = Host.MakeAsset(new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
            return o;
        }
        /// <summary>
        /// The type is ignored here, unlike Unity, which returns only an asset of that type.
        /// </summary>
        public static Object Load(string path, Type type) => Load(path);
    }

    public static class Screen
    {
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }
}
