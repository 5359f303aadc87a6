// Stand-in for the Unity engine (written for this project, not Unity's code): time, PlayerPrefs,
// the input that the host sets, the screen, the application and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>A fixed 0.02 s step, scaled.</summary>
        public static float deltaTime => 0.02f * timeScale;
        public static float timeSinceLevelLoad { get; internal set; }
    }

    /// <summary>One in-memory table; a missing key, or one stored as another type, gives the default.</summary>
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public static IEnumerable<KeyValuePair<string, object>> All => values;

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { Escape }

    /// <summary>Set by the host; the "this frame" flags and the touches clear after each frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        public static bool mouseDownThisFrame, mouseHeld, mouseUpThisFrame;
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDownThisFrame;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUpThisFrame;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        internal static void EndFrame()
        {
            mouseDownThisFrame = mouseUpThisFrame = false;
            touches.Clear();
            keysDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            mouseHeld = false;
            mousePosition = acceleration = Vector3.zero;
            axes.Clear();
        }
    }

    public enum ScreenOrientation { Landscape }

    public static class Screen
    {
        public static int width = 800, height = 480;
        public static ScreenOrientation orientation;
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;

        /// <summary>The current scene's index in the list of scenes loaded so far.</summary>
        public static int loadedLevel => Engine.sceneNames.IndexOf(Engine.SceneName);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pendingScene = name;
        public static void LoadLevel(int index) => LoadLevel(Engine.sceneNames[index]);

        /// <summary>No browser or store here: prints the link.</summary>
        public static void OpenURL(string url) => Engine.Out.WriteLine("open: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
}
