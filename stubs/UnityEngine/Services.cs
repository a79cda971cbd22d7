// Stand-in for Unity's static services (Time, Input, Debug, Random, PlayerPrefs, Resources, Application, Screen, attributes) and SceneManagement.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            now = 0;
            deltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            now += deltaTime;
            frameCount++;
        }
    }

    public enum KeyCode
    {
        Escape = 27, Joystick1Button1 = 351
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        internal static void Reset()
        {
            down.Clear();
            next.Clear();
            axes.Clear();
        }

        internal static void Advance()
        {
            (down, next) = (next, down);
            next.Clear();
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        /// <summary>
        /// This just returns GetAxis; in Unity the raw value skips input smoothing, so it can
        /// differ while a key is pressed or released.
        /// </summary>
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetMouseButton(int button) => Host.MouseButtons[button];
        public static Vector3 mousePosition => Host.MousePosition;
    }

    public static class Debug
    {
        static string Text(object m) => m == null ? "Null" : m.ToString();
        public static void Log(object message) => Host.Log?.Invoke(Text(message));
        public static void LogError(object message) => Host.Log?.Invoke("Error: " + Text(message));
        public static void LogException(Exception e) =>
            Host.Log?.Invoke("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default) { }
    }

    public static class Random
    {
        /// <summary>
        /// The generator is seeded with 0, so every run gives the same sequence; Unity seeds its
        /// generator differently on each run.
        /// </summary>
        internal static System.Random rng = new System.Random(0);
        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
    }

    // Saved values live in a JSON file (written on every change) or only in memory when the path is null.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> store = new Dictionary<string, object>();
        static string file;

        internal static void Open(string path)
        {
            file = path;
            store = new Dictionary<string, object>();
            if (path == null || !File.Exists(path)) return;
            foreach (JProperty p in JObject.Parse(File.ReadAllText(path)).Properties())
                store[p.Name] = p.Value.Type == JTokenType.Integer ? (int)p.Value
                    : p.Value.Type == JTokenType.Float ? (float)p.Value : (object)(string)p.Value;
        }

        /// <summary>
        /// Unity keeps changes in memory until Save or a normal quit; this stub writes the file at
        /// once on every set and delete.
        /// </summary>
        static void Put(string key, object value)
        {
            store[key] = value;
            Save();
        }

        public static void Save()
        {
            if (file != null) File.WriteAllText(file, JsonConvert.SerializeObject(store, Formatting.Indented));
        }

        public static int GetInt(string key, int defaultValue = 0) => store.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => store.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key, string defaultValue = "") => store.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Put(key, value);
        public static void SetFloat(string key, float value) => Put(key, value);
        public static void SetString(string key, string value) => Put(key, value);
        public static bool HasKey(string key) => store.ContainsKey(key);
        public static void DeleteKey(string key)
        {
            store.Remove(key);
            Save();
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.assets.TryGetValue(path, out Object o) ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o = Load(path);
            return systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    public static class Application
    {
        public static string loadedLevelName => SceneManager.GetActiveScene().name;
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        /// <summary>
        /// The URL is only logged; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Host.Log?.Invoke("OpenURL: " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 here; Unity reports the real size of the window or
        /// display.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        internal Type[] types;
        public RequireComponent(Type type) { types = new[] { type }; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public string path => name;
    }

    // Loading destroys every object of the scene (registered prefabs stay), builds the registered scene, then raises sceneLoaded.
    public static class SceneManager
    {
        static string active = "";
        static (string name, int frame)? pending;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void Reset()
        {
            active = "";
            pending = null;
            sceneLoaded = null;
        }

        public static Scene GetActiveScene() => new Scene { name = active };
        /// <summary>
        /// The index is ignored and the active scene is returned; in Unity the index selects among
        /// the loaded scenes.
        /// </summary>
        public static Scene GetSceneAt(int index) => GetActiveScene();

        static bool Known(string name)
        {
            if (Host.scenes.ContainsKey(name)) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        /// <summary>
        /// The old objects are destroyed and the new scene is built within this call; in Unity,
        /// LoadScene finishes loading on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (!Known(sceneName)) return;
            foreach (GameObject g in Host.objects.ToArray())
                if (!g.dead && g.transform.parent == null && !g.asset) Host.Kill(g);
            Host.objects.RemoveAll(g => g.dead);
            Host.behaviours.RemoveAll(b => b.dead);
            active = sceneName;
            Host.Build(Host.scenes[sceneName]);
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Known(sceneName)) return null;
            pending = (sceneName, Time.frameCount);
            return new AsyncOperation();
        }

        internal static void Tick()
        {
            if (pending == null || Time.frameCount <= pending.Value.frame) return;
            string name = pending.Value.name;
            pending = null;
            LoadScene(name);
        }
    }
}
