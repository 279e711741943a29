// Stand-in of the Unity engine (not Unity itself): the host control, the one class that Unity does
// not have. It does the host's part: it registers the code that builds each scene (the scenes are
// not written), loads the first scene, steps frames, and plays the player's pointer, keys and
// clicks on UI buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class UnityHost
    {
        public const float FrameTime = 1f / 60f;

        public static readonly List<string> Logs = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static RuntimePlatform Platform = RuntimePlatform.Android;

        // Prints each log line as it comes (the example does; tests only keep them).
        public static bool Echo;

        public static event Action<string> SceneLoaded;

        // Raised by Reset, so that other stand-ins clear what they recorded.
        public static event Action Resetting;

        internal static void Write(List<string> log, string line)
        {
            if (log.Count > 2000)
                log.RemoveAt(0);
            log.Add(line);
            if (Echo)
                Console.WriteLine(line);
        }

        internal static void OnSceneLoaded(string name)
        {
            SceneLoaded?.Invoke(name);
        }

        // A new run: no objects, no scenes, no saved prefs, time at 0.
        public static void Reset()
        {
            Engine.DestroyAll();
            Engine.Clear();
            Physics2D.Reset();
            Input.Reset();
            Time.Reset();
            PlayerPrefs.DeleteAll();
            AudioListener.volume = 1f;
            Application.targetFrameRate = -1;
            Platform = RuntimePlatform.Android;
            EventSystem.current.currentSelectedGameObject = null;
            Logs.Clear();
            Errors.Clear();
            OpenedUrls.Clear();
            Random.InitState(1);
            Resources.assets.Clear();
            Resetting?.Invoke();
        }

        // The scene builder makes the objects a scene holds and sets the fields the Inspector would;
        // their scripts wake once it returns. Scenes get build indexes in the order they are registered.
        public static void RegisterScene(string name, Action build)
        {
            Engine.builders[name] = build;
            if (!Engine.sceneNames.Contains(name))
                Engine.sceneNames.Add(name);
        }

        public static void LoadFirstScene(string name) { Engine.LoadSceneNow(name); }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
                Engine.Frame();
        }

        // Runs the frames of this many seconds of play (real seconds: scaled time may stand still).
        public static void RunSeconds(float seconds) { Step((int)Math.Ceiling(seconds / FrameTime - 0.001f)); }

        public static void PointerDown(Vector3 world)
        {
            Input.Press(Camera.ToScreen(world));
            Step();
        }

        public static void PointerMove(Vector3 world)
        {
            Input.Move(Camera.ToScreen(world));
            Step();
        }

        public static void PointerUp()
        {
            Input.Release();
            Step();
        }

        public static void Tap(GameObject target)
        {
            PointerDown(target.transform.position);
            PointerUp();
        }

        // Presses on the object, moves the pointer to the point over some frames, and lets go there.
        public static void Drag(GameObject target, Vector3 to, int frames = 10)
        {
            Vector3 from = target.transform.position;
            PointerDown(from);
            for (int i = 1; i <= frames; i++)
                PointerMove(Vector3.Lerp(from, to, (float)i / frames));
            PointerUp();
        }

        public static void PressKey(KeyCode key)
        {
            Input.Key(key);
            Step();
        }

        public static void ClickButton(GameObject button, Action onClick)
        {
            EventSystem.current.currentSelectedGameObject = button;
            onClick();
        }

        public static void Quit() { Engine.Broadcast("OnApplicationQuit"); }

        // A prefab asset: not in the scene, never updated; Instantiate makes live copies of it.
        // Give it its children before its scripts.
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.asset = true;
            return go;
        }

        // An asset the game can load from this Resources path.
        public static void AddResource(string path, Object asset) { Resources.assets[path] = asset; }

        // Missing art: a blank placeholder, one world unit square unless told otherwise.
        public static Sprite Sprite(string name, float width = 1f, float height = 1f)
        {
            Sprite sprite = UnityEngine.Sprite.Create(new Texture2D((int)(width * 100), (int)(height * 100), TextureFormat.RGB24, false), new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        // The scene's main camera: orthographic, size 5, at z = -10.
        public static Camera MainCamera()
        {
            GameObject go = new GameObject("Main Camera");
            go.tag = "MainCamera";
            go.transform.position = new Vector3(0, 0, -10);
            return go.AddComponent<Camera>();
        }
    }
}
