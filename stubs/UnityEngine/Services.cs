// Stand-in for Unity's static services: Time, Input, Screen, Application, PlayerPrefs (kept in a file
// under Application.persistentDataPath), Debug, Resources, JsonUtility, the yield instructions and
// SceneManager. Input, Screen and the internet state hold what the host or a test sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Unlike Unity, where this reads the real clock, it returns the summed frame times passed
        /// to Advance, so it moves only as the host steps frames.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt; unscaledTime += dt;
            deltaTime = dt * timeScale; time += deltaTime;
        }
        internal static void Reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0; timeScale = 1f; frameCount = 0; }
    }

    public enum KeyCode { None, Escape, Space, Return, Mouse0, Mouse1 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly bool[] buttons = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool anyKeyDown { get; private set; }

        /// <summary>Host: press or release a mouse button; Down and Up hold for the next frame only.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (buttons[button] == pressed) return;
            buttons[button] = pressed;
            if (pressed) { down[button] = true; anyKeyDown = true; } else up[button] = true;
        }
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && keys.Add(key)) { keysDown.Add(key); anyKeyDown = true; }
            if (!pressed && keys.Remove(key)) keysUp.Add(key);
        }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static bool GetMouseButton(int b) { return buttons[b]; }
        public static bool GetMouseButtonDown(int b) { return down[b]; }
        public static bool GetMouseButtonUp(int b) { return up[b]; }
        public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }
        /// <summary>
        /// An axis that was never set reads 0 here; Unity throws for an axis name that is not set
        /// up in its input manager.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
        public static float GetAxisRaw(string name) { float v = GetAxis(name); return v > 0 ? 1f : v < 0 ? -1f : 0f; }

        internal static void EndFrame()
        {
            Array.Clear(down, 0, 3); Array.Clear(up, 0, 3);
            keysDown.Clear(); keysUp.Clear(); anyKeyDown = false;
            mouseScrollDelta = default(Vector2);
        }
        internal static void Reset()
        {
            EndFrame(); Array.Clear(buttons, 0, 3); keys.Clear(); axes.Clear();
            mousePosition = Vector3.zero; touches = new Touch[0];
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class RenderSettings { public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f); }

    public static class Application
    {
        static string path;
        /// <summary>A folder of this machine; the variable UNITY_PERSISTENT_DATA_PATH points it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                string p = path ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-game");
                Directory.CreateDirectory(p);
                return p;
            }
            set { path = value; }
        }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string lastOpenedURL;
        public static bool quitRequested;
        /// <summary>
        /// Nothing is opened: the address is only kept in lastOpenedURL and logged, whereas Unity
        /// hands it to the system.
        /// </summary>
        public static void OpenURL(string url) { lastOpenedURL = url; Debug.Log("OpenURL " + url); }
        /// <summary>
        /// The process keeps running; only quitRequested is set and a line logged, unlike Unity's
        /// player, which exits.
        /// </summary>
        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
    }

    public static class PlayerPrefs
    {
        class Store { public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>(); public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>(); public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>(); }
        static Store store;
        static string loadedFrom;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
        static Store S
        {
            get
            {
                if (store == null || loadedFrom != FilePath) Reload();
                return store;
            }
        }
        internal static void Reload()
        {
            loadedFrom = FilePath;
            store = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedFrom)) : new Store();
        }
        static void Write() { File.WriteAllText(loadedFrom, JsonSerializer.Serialize(store)); }
        static void Remove(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }
        /// <summary>
        /// Each setter writes the whole store to disk at once, where Unity keeps changes in memory
        /// until Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Remove(key); S.ints[key] = value; Write(); }
        public static void SetFloat(string key, float value) { Remove(key); S.floats[key] = value; Write(); }
        public static void SetString(string key, string value) { Remove(key); S.strings[key] = value; Write(); }
        public static int GetInt(string key, int defaultValue = 0) { return S.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return S.floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return S.strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static bool HasKey(string key) { return S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { Remove(key); Write(); }
        public static void DeleteAll() { store = new Store(); Write(); }
        public static void Save() { Write(); }
    }

    public class Logger { public bool logEnabled = true; }

    public static class Debug
    {
        public static Logger unityLogger = new Logger();
        /// <summary>Host: where the log goes (the console unless set).</summary>
        public static Action<string> sink = Console.WriteLine;
        /// <summary>
        /// Warnings and errors become prefixed lines on the same sink rather than separate log
        /// types as in Unity.
        /// </summary>
        static void Write(string kind, object m) { if (unityLogger.logEnabled && sink != null) sink(kind + m); }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void Log(object message, Object context) { Write("", message); }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Public properties are serialized as well as fields here; Unity's JsonUtility writes
        /// serializable fields only, never properties.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true }); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// <summary>Host: registers an engine asset (a level prefab, ...) under its name.</summary>
        public static void Register(string name, Object asset) { assets[name] = asset; }
        internal static void Clear() { assets.Clear(); }
        public static Object Load(string path, Type type) { return assets.TryGetValue(path, out Object o) && type.IsInstanceOfType(o) ? o : null; }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public class YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress jumps from 0 to 1, while Unity reports fractions during a load.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }
    public abstract class CustomYieldInstruction { public abstract bool keepWaiting { get; } }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForSecondsRealtime : YieldInstruction { public float waitTime; public WaitForSecondsRealtime(float time) { waitTime = time; } }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene { public int buildIndex; public string name; }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly List<(int index, AsyncOperation op)> pending = new List<(int, AsyncOperation)>();
        static int active;
        /// <summary>Host: what builds the scene of this index when it loads.</summary>
        public static void Register(int index, Action build) { builders[index] = build; }
        internal static void Clear() { builders.Clear(); pending.Clear(); active = 0; }
        public static Scene GetActiveScene() { return new Scene { buildIndex = active, name = "Scene" + active }; }
        public static void LoadScene(int index) { LoadSceneAsync(index); }
        /// <summary>
        /// The mode is ignored: an additive load still clears every root not marked
        /// dontDestroyOnLoad, unlike Unity, which keeps the scenes already loaded.
        /// </summary>
        public static void LoadScene(int index, LoadSceneMode mode) { LoadSceneAsync(index); }
        public static AsyncOperation LoadSceneAsync(int index) { var op = new AsyncOperation(); pending.Add((index, op)); return op; }
        public static AsyncOperation LoadSceneAsync(int index, LoadSceneMode mode) { return LoadSceneAsync(index); }

        /// <summary>Loads the scene now: every root not kept by DontDestroyOnLoad goes, then the scene's builder runs.</summary>
        public static void Load(int index)
        {
            foreach (GameObject g in Engine.roots.ToArray()) if (!g.dontDestroyOnLoad) Engine.DestroyNow(g);
            active = index;
            if (builders.TryGetValue(index, out Action build)) using (Engine.LoadingScope()) build();
        }

        internal static void ProcessPending()
        {
            while (pending.Count > 0)
            {
                var p = pending[0]; pending.RemoveAt(0);
                Load(p.index);
                p.op.isDone = true;
            }
        }
    }
}
