// Stand-in for the Unity player loop, which Unity runs and the host here drives: frames with a fixed
// time step, the life-cycle messages, coroutines and Invokes, 2D trigger physics, cloning, end-of-frame
// destruction, scene loading, and the input the host sets. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        /// <summary>Scene builders by build index: 0 the menu, 1 the world.</summary>
        public static readonly List<Action> Scenes = new List<Action>();
        /// <summary>Where print and Debug.Log go.</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Exceptions and errors printed so far.</summary>
        public static int Errors;

        // Input, set by the host: keys down this frame, held axes, the mouse, and whether it is on UI.
        public static readonly HashSet<string> Keys = new HashSet<string>();
        public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static Vector3 MousePosition;
        public static bool MouseDown, PointerOverUI;
        /// <summary>What OnGUI drew this frame.</summary>
        public static readonly List<string> Drawn = new List<string>();

        internal static double now;
        internal static int frame, pendingScene = -1;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Action> later = new List<Action>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void Reset()
        {
            foreach (var go in objects.ToList()) Kill(go);
            objects.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); later.Clear(); contacts.Clear();
            Scenes.Clear(); Keys.Clear(); Axes.Clear(); Drawn.Clear();
            MouseDown = PointerOverUI = false; now = 0; frame = 0; pendingScene = -1; Errors = 0;
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();
        static List<MonoBehaviour> Running()
            => Object.FindObjectsOfType<MonoBehaviour>().Where(m => m.enabled).ToList();

        /// <summary>Runs an action on the next frame, before anything else in it.</summary>
        public static void Later(Action action) => later.Add(action);

        public static void Step()
        {
            now += FrameTime; frame++;
            var due = later.ToList(); later.Clear();
            foreach (var a in due) Guard(a);
            // Physics runs once a frame with FrameTime as its step, and FixedUpdate is never sent.
            // Unity runs zero or more fixed steps per frame and sends FixedUpdate on each.
            Physics();
            foreach (var m in Running().Where(m => !m.started)) { m.started = true; Send(m, "Start"); }
            foreach (var m in Running().Where(m => m.started)) Send(m, "Update");
            foreach (var c in coroutines.ToList())
                if (!c.done && c.Due) Resume(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var i in invokes.ToList().Where(i => now >= i.at - 1e-6))
            {
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                if (i.owner) Send(i.owner, i.method);
            }
            Drawn.Clear();
            // OnGUI is sent once a frame here, while Unity sends it for several events each frame,
            // among them layout and repaint.
            foreach (var m in Running().Where(m => m.started)) Send(m, "OnGUI");
            Keys.Clear(); MouseDown = false;
            foreach (var go in destroyQueue.ToList()) Kill(go);
            destroyQueue.Clear();
            if (pendingScene >= 0)
            {
                int n = pendingScene; pendingScene = -1;
                foreach (var go in objects.ToList()) Kill(go);
                invokes.Clear(); coroutines.Clear(); contacts.Clear();
                Scenes[n]();
            }
        }

        /// <summary>
        /// OnDestroy is never sent here, while Unity sends it to the scripts of a destroyed object.
        /// </summary>
        static void Kill(GameObject go)
        {
            foreach (Transform t in go.transform) Kill(t.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        // ---- messages ----
        internal static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        static void Send(Component c, string name, params object[] args)
        {
            var m = Method(c.GetType(), name, args.Length);
            if (m != null) Guard(() => m.Invoke(c, args));
        }

        /// <summary>Runs an action; an exception is printed as Unity's console prints it, and play goes on.</summary>
        public static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Error(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        public static void Error(string message)
        {
            Errors++;
            Output(message);
        }

        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var m in go.components.OfType<MonoBehaviour>().Where(m => !m.awoken).ToList())
            {
                m.awoken = true;
                Send(m, "Awake");
            }
            foreach (Transform t in go.transform) Awaken(t.gameObject);
        }

        // ---- serialization: empty values and cloning ----
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
                        yield return f;
        }

        /// <summary>
        /// Fields of type object, and arrays or Lists nested in one another, pass this test here,
        /// though Unity's serializer leaves them out.
        /// </summary>
        static bool Serializable(Type t)
            => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(object) || typeof(Object).IsAssignableFrom(t)
               || (t.IsArray && Serializable(t.GetElementType()))
               || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]))
               || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericTypeDefinition);

        internal static void FillEmpty(Component c)
        {
            // Only null strings, arrays and Lists get an empty value. A null field of a
            // [Serializable] class type stays null here, where Unity's serializer creates an
            // instance.
            foreach (var f in SerializedFields(c.GetType()))
                if (f.GetValue(c) == null)
                {
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
        }

        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject Copy(GameObject src, Transform under)
            {
                var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { tag = src.tag, active = src.active };
                go.transform.SetParent(under, false);
                go.transform.localPosition = src.transform.localPosition;
                go.transform.localRotation = src.transform.localRotation;
                go.transform.localScale = src.transform.localScale;
                map[src] = go; map[src.transform] = go.transform;
                foreach (var c in src.components.Where(c => !(c is Transform)))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType());
                    go.Attach(n);
                    map[c] = n;
                    pairs.Add((c, n));
                }
                foreach (Transform child in src.transform) Copy(child.gameObject, go.transform);
                return go;
            }
            var root = Copy(original, parent);
            foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
            root.name += "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            Awaken(root);
            return root;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list:
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) copy.Add(CopyValue(e, map));
                    return copy;
            }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return v;
            var n = Activator.CreateInstance(t, true);
            CopyFields(v, n, map);
            return n;
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var c = new Coroutine { owner = owner, routine = routine, method = method };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string method)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && (method == null || c.method == method))) c.done = true;
        }

        static void Resume(Coroutine c)
        {
            if (!c.owner) { c.done = true; return; }
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more) { c.done = true; return; }
            c.waitFor = c.routine.Current as Coroutine;
            c.resumeFrame = frame + 1;
            c.resumeAt = now + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        internal sealed class Invocation
        {
            internal MonoBehaviour owner; internal string method; internal double at; internal float repeat;
            internal Invocation(MonoBehaviour owner, string method, float time, float repeat)
            {
                this.owner = owner; this.method = method; at = now + time; this.repeat = repeat;
            }
        }

        // ---- 2D trigger physics ----
        static Rigidbody2D Body(Component c)
        {
            for (var t = c.transform; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody2D>() is Rigidbody2D rb) return rb;
            return null;
        }

        internal static List<Collider2D> Colliders() => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();

        static void Physics()
        {
            // Bodies only move by velocity times FrameTime. Unity also applies gravity to a
            // dynamic body and resolves collisions between non-trigger colliders.
            foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>())
                rb.transform.position += (Vector3)(rb.velocity * FrameTime);
            var cols = Colliders();
            var bodied = cols.Where(c => Body(c) != null).ToHashSet();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var (a, b) = cols[i].id < cols[j].id ? (cols[i], cols[j]) : (cols[j], cols[i]);
                    // No collider here has isTrigger, so every overlapping pair with a body
                    // becomes a trigger contact. Unity sends collision messages instead when
                    // neither collider is a trigger. OnTriggerStay2D is never sent here, while
                    // Unity sends it each step a pair stays touching.
                    if ((bodied.Contains(a) || bodied.Contains(b)) && a.Overlaps(b)) touching.Add((a, b));
                }
            var before = contacts;
            contacts = touching;
            foreach (var (a, b) in touching.Where(p => !before.Contains(p)).ToList()) Trigger("OnTriggerEnter2D", a, b);
            foreach (var (a, b) in before.Where(p => !touching.Contains(p) && cols.Contains(p.Item1) && cols.Contains(p.Item2)).ToList())
                Trigger("OnTriggerExit2D", a, b);
        }

        static void Trigger(string message, Collider2D a, Collider2D b)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                if (self.gameObject.activeInHierarchy)
                    foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList()) Send(m, message, other);
        }

        /// <summary>A collider switched off forgets its contacts.</summary>
        internal static void Forget(Behaviour b)
        {
            if (b is Collider2D c) contacts.RemoveWhere(p => p.Item1 == c || p.Item2 == c);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner; internal IEnumerator routine; internal string method;
        internal Coroutine waitFor; internal int resumeFrame; internal double resumeAt; internal bool done;
        internal bool Due => waitFor != null ? waitFor.done : Engine.frame >= resumeFrame && Engine.now >= resumeAt - 1e-6;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
