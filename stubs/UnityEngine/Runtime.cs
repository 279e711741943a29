// Stand-in of the Unity engine (not Unity itself): Time, Input, Screen, Application, PlayerPrefs,
// Debug and the scene manager, read and driven by the frame loop and the host control.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each step advances by the fixed 1/60 s host frame times timeScale, unlike Unity, where
    /// deltaTime is the measured length of the last frame.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance()
        {
            deltaTime = UnityHost.FrameTime * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = 0f;
            time = 0f;
            timeScale = 1f;
        }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; internal set; }
    }

    public sealed class Input
    {
        static bool held, down, up, moved, pendingDown, pendingUp;
        static GameObject target;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// In this stub only button 0 can be held. Buttons 1 and 2, which Unity reports, always
        /// give false.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        /// <summary>
        /// EndFrame empties keys along with keysDown, so GetKey here is true no longer than
        /// GetKeyDown. In Unity it stays true while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        // Android: the pointer is the first touch.
        public static int touchCount { get { return held || up ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount)
                throw new ArgumentException("Index out of bounds.");
            return new Touch { phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary };
        }

        internal static void Press(Vector3 screen) { mousePosition = screen; pendingDown = true; }
        internal static void Move(Vector3 screen) { moved = mousePosition != screen; mousePosition = screen; }
        internal static void Release() { pendingUp = true; }
        internal static void Key(KeyCode key) { pendingKeys.Add(key); }

        internal static void Dispatch()
        {
            foreach (KeyCode key in pendingKeys)
            {
                keys.Add(key);
                keysDown.Add(key);
            }
            pendingKeys.Clear();
            if (pendingDown)
            {
                pendingDown = false;
                held = down = true;
                Collider2D hit = Physics2D.FrontmostAt(Camera.ToWorld(mousePosition));
                target = hit == null ? null : hit.gameObject;
                if (target != null)
                    Engine.SendToScripts(target, "OnMouseDown", null, false);
            }
            else if (held && target && !pendingUp)
                Engine.SendToScripts(target, "OnMouseDrag", null, false);
            if (pendingUp)
            {
                pendingUp = false;
                held = false;
                up = true;
                if (target)
                    Engine.SendToScripts(target, "OnMouseUp", null, false);
                target = null;
            }
        }

        internal static void EndFrame()
        {
            keys.Clear();
            down = up = moved = false;
            keysDown.Clear();
        }

        internal static void Reset()
        {
            held = down = up = moved = pendingDown = pendingUp = false;
            target = null;
            keys.Clear();
            keysDown.Clear();
            pendingKeys.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public sealed class Screen
    {
        public static int width { get; internal set; } = 600;
        public static int height { get; internal set; } = 900;
    }

    public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8, Android = 11 }

    public class Application
    {
        public static string loadedLevelName { get { return Engine.activeScene; } }
        public static void LoadLevel(string name) { Engine.LoadScene(name); }
        /// <summary>
        /// The URL is only added to UnityHost.OpenedUrls. Unity would open it.
        /// </summary>
        public static void OpenURL(string url) { UnityHost.OpenedUrls.Add(url); }
        public static RuntimePlatform platform { get { return UnityHost.Platform; } }
        public static int targetFrameRate { get; set; } = -1;
    }

    // Kept in memory for the run; the host clears them.
    public sealed class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Does nothing, because the values live only in memory. Unity writes them to storage.
        /// </summary>
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) { UnityHost.Write(UnityHost.Logs, Convert.ToString(message)); }
        public static void LogWarning(object message) { UnityHost.Write(UnityHost.Logs, Convert.ToString(message)); }
        internal static void LogError(object message) { UnityHost.Write(UnityHost.Errors, Convert.ToString(message)); }
        internal static void LogException(Exception e) { UnityHost.Write(UnityHost.Errors, e.ToString()); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene, buildIndex = Engine.sceneNames.IndexOf(Engine.activeScene) };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < Engine.sceneNames.Count)
                Engine.LoadScene(Engine.sceneNames[sceneBuildIndex]);
            else
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded.");
        }

        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.LoadScene(sceneName); }
    }
}
