// Stand-in for Unity's built-in components and services that the scripts call: Debug, the inspector
// attributes, Input (set by the host), Screen, Camera, GUI, textures and sprites, renderers, animation,
// audio, and 2D physics. Nothing is drawn or heard; each keeps what the code sets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Engine.Output(message?.ToString() ?? "Null");
        public static void LogError(object message) => Engine.Error(message?.ToString() ?? "Null");
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    public enum KeyCode { B, C, Space }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.MousePosition;
        public static bool GetKeyDown(string name) => Engine.Keys.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
        /// <summary>
        /// A missing axis reads 0 here, while Unity throws an ArgumentException for an axis its
        /// Input Manager lacks.
        /// </summary>
        public static float GetAxisRaw(string axisName) => Engine.Axes.TryGetValue(axisName, out var v) ? v : 0;
        /// <summary>
        /// Only button 0 can read true here, while Unity also reports the other buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.MouseDown;
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    /// <summary>An orthographic camera: orthographicSize world units from its centre to the top of the screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main
            => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
        float Scale => Screen.height / (2 * orthographicSize);
        /// <summary>
        /// z is always 0 here, while Unity returns the point's distance from the camera in z.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
            => new Vector3((p.x - transform.position.x) * Scale + Screen.width / 2f, (p.y - transform.position.y) * Scale + Screen.height / 2f, 0);
        public Vector3 ScreenToWorldPoint(Vector3 s)
            => new Vector3((s.x - Screen.width / 2f) / Scale + transform.position.x, (s.y - Screen.height / 2f) / Scale + transform.position.y, 0);
    }

    public static class GUI
    {
        /// <summary>
        /// Nothing is drawn and the text is ignored; only a line naming the rectangle goes into
        /// Engine.Drawn. Unity draws the box.
        /// </summary>
        public static void Box(Rect position, string text) => Engine.Drawn.Add("box " + position);
        public static void DrawTexture(Rect position, Texture image) => Engine.Drawn.Add("texture " + position);
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        readonly int width;
        public Texture2D(int width, int height) { this.width = width; pixels = new Color[width * height]; }
        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        public void Apply() { }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    /// <summary>Keeps its parameters; every state lasts one second, standing in for a clip's length.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        /// <summary>
        /// Nothing here ever clears a trigger, while Unity resets one once a transition consumes
        /// it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = 1 };
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() => isPlaying = true;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop is called, while Unity clears it when a non-looping clip
        /// ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        internal virtual Vector2 Size => Vector2.one;
        internal bool Overlaps(Collider2D other)
        {
            Vector2 d = transform.position - other.transform.position;
            // The overlap test ignores the transform's scale and rotation, which Unity's colliders
            // follow.
            return Math.Abs(d.x) * 2 < Size.x + other.Size.x && Math.Abs(d.y) * 2 < Size.y + other.Size.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size => size;
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
            => Engine.Colliders().Where(c =>
            {
                Vector2 p = c.transform.position, h = c.Size * 0.5f;
                var near = new Vector2(Mathf.Clamp(point.x, p.x - h.x, p.x + h.x), Mathf.Clamp(point.y, p.y - h.y, p.y + h.y));
                return Vector2.Distance(near, point) <= radius;
            }).ToArray();
    }
}
