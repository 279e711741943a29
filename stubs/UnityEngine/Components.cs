// Stand-in of the Unity engine (not Unity itself): camera, rendering, sound and particles as plain
// data (nothing is drawn or heard), and the yield instructions of coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        float? fixedAspect;

        internal float orthographicSize = 5f;

        public float aspect { get { return fixedAspect ?? (float)Screen.width / Screen.height; } set { fixedAspect = value; } }

        public static Camera main
        {
            get
            {
                return Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            float halfHeight = orthographicSize;
            float halfWidth = orthographicSize * aspect;
            // Every camera is treated as orthographic and unrotated here, with orthographicSize as
            // the half height. Unity also maps points for perspective and rotated cameras, which
            // this stub maps the same way.
            return new Vector3(at.x + (position.x / Screen.width * 2f - 1f) * halfWidth, at.y + (position.y / Screen.height * 2f - 1f) * halfHeight, at.z + position.z);
        }

        internal Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 at = transform.position;
            return new Vector3(((position.x - at.x) / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width, ((position.y - at.y) / orthographicSize + 1f) * 0.5f * Screen.height, position.z - at.z);
        }

        internal static Vector3 ToWorld(Vector3 screen) { return main == null ? screen : main.ScreenToWorldPoint(screen); }
        internal static Vector3 ToScreen(Vector3 world) { return main == null ? world : main.WorldToScreenPoint(world); }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Vector2 mainTextureOffset { get; set; }

        internal Material Copy() { return (Material)MemberwiseClone(); }
    }

    public class Texture : Object
    {
        protected int w, h;
        public int width { get { return w; } }
        public int height { get { return h; } }
    }

    public enum TextureFormat { RGB24 = 3 }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { w = width; h = height; }
        /// <summary>
        /// Nothing is read into the texture in this stub, unlike Unity, which copies pixels from
        /// the render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public sealed class Sprite : Object
    {
        Rect rect;

        // 100 pixels to a world unit, as Unity imports sprites.
        internal Vector2 size { get { return new Vector2(rect.width / 100f, rect.height / 100f); } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The texture and pivot are dropped, so bounds built from this sprite are always
            // centred on the transform position. In Unity the pivot shifts them.
            return new Sprite { rect = rect };
        }
    }

    public class Renderer : Component
    {
        Material instance;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material material { get { return instance ?? (instance = new Material()); } set { instance = value; } }

        internal virtual Vector2 size { get { return Vector2.zero; } }

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0f));
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        internal override Vector2 size { get { return sprite == null ? Vector2.zero : sprite.size; } }
    }

    public sealed class SpriteMask : Renderer
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip clip) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool enableEmission { get; set; } = true;
        public Color startColor { get; set; } = Color.white;

        public void Play() { isPlaying = true; }
        public void Clear() { }
    }

    // OnGUI drawing: nothing is drawn.
    public class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal Coroutine waitFor;
        internal float waitUntil = -1f;
        internal bool endOfFrame;
        internal CustomYieldInstruction custom;
        internal bool done;
        internal bool stopped;
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always true in this stub, so a load counts as finished at once. In Unity it turns true
        /// only when the load completes.
        /// </summary>
        public bool isDone { get { return true; } }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    // The assets the host put under Resources paths; a load finishes by the next frame.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static ResourceRequest LoadAsync(string path)
        {
            Object asset;
            assets.TryGetValue(path, out asset);
            return new ResourceRequest { asset = asset };
        }
    }

    // There is no network here: every download ends at once with an error and no texture.
    public class WWW : CustomYieldInstruction
    {
        public WWW(string url) { error = "no network in the Unity stand-in: " + url; }
        public string error { get; private set; }
        public Texture2D texture { get { return null; } }
        public override bool keepWaiting { get { return false; } }
        public void Dispose() { }
    }
}
