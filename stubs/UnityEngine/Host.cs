// Stand-in for the Unity engine (UnityEngine): the host side (scene registry, frame loop, destroy, Instantiate copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Plays frames of 1/30 second on demand from Run or Frame instead of Unity's player loop. It
    /// keeps what a caller reads back: the last frame's GUI records and gizmo icons, logs, and
    /// exceptions thrown by script messages. Builders registered with AddScene stand in for scene
    /// files. Reset puts the imitation engine's statics back to their starting values between runs.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 1f / 30f;
        // Background: a button's normal background texture, as the skin had it when it was drawn.
        public record GUIRecord(string Kind, string Text, Rect Rect, string Background = null);
        public record GizmoIcon(Vector3 Position, string Icon);

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Object> destroyNow = new List<Object>();
        static readonly List<(Object obj, float due)> destroyLater = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<GUIRecord> drawn = new List<GUIRecord>();
        static List<GizmoIcon> icons = new List<GizmoIcon>();
        internal static List<GizmoIcon> frameIcons = new List<GizmoIcon>();
        internal static string pendingLoad;
        internal static int building; // > 0 while a scene builder or Instantiate runs: Awake waits until it ends
        internal static bool dragQueued;
        internal static Vector2 dragPoint;
        internal static float dragDy;

        public static string PrefsPath { get => PlayerPrefs.Path; set => PlayerPrefs.Path = value; }
        public static bool QuitRequested { get; internal set; }
        public static IReadOnlyList<GUIRecord> Drawn => drawn;
        public static IReadOnlyList<GizmoIcon> Icons => icons;
        public static List<string> Logs { get; } = new List<string>();
        public static List<string> Sounds { get; } = new List<string>();
        public static List<string> Errors { get; } = new List<string>();

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void AddScene(string name, Action builder) => scenes[name] = builder;
        internal static bool HasScene(string name) => scenes.ContainsKey(name);
        public static GameObject CreatePrefab(string name) => new GameObject(name, false);

        public static void Tap(float x, float y) => Input.SetTap(x, y);
        public static void Drag(float x, float y, float dy) { dragQueued = true; dragPoint = new Vector2(x, y); dragDy = dy; }
        public static void Back() => Input.back = true;

        internal static void Register(GameObject g) => objects.Add(g);

        public static IEnumerable<GameObject> SceneObjects()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                var g = objects[i];
                if (g.inScene && !g.destroyed && g.activeInHierarchy) yield return g;
            }
        }

        public static IEnumerable<(GameObject obj, Vector3 screen)> Visible()
        {
            Camera cam = Camera.main;
            if (cam == null) yield break;
            foreach (var g in SceneObjects().ToList())
            {
                if (!g.GetComponents<Renderer>().Any(r => r.enabled)) continue;
                Vector3 s = cam.WorldToScreenPoint(g.transform.position);
                if (s.z > 0 && s.x >= 0 && s.x <= Screen.width && s.y >= 0 && s.y <= Screen.height) yield return (g, s);
            }
        }

        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear();
            destroyNow.Clear(); destroyLater.Clear();
            pendingLoad = null; building = 0;
            Input.ResetAll(); dragQueued = false;
            GUI.ResetAll();
            drawn = new List<GUIRecord>(); icons = new List<GizmoIcon>(); frameIcons = new List<GizmoIcon>();
            Logs.Clear(); Sounds.Clear(); Errors.Clear();
            Time.timeScale = 1f; Time.time = 0f;
            Random.InitState(0);
            Application.loadedLevelName = "";
            QuitRequested = false;
            PlayerPrefs.Clear();
            SetScreen(800, 480);
            Screen.sleepTimeout = 0;
            Physics.gravity = Physics.DefaultGravity;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / (double)FrameTime - 1e-4);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        static bool Live(Component c) => Object.Alive(c) && c.gameObject.inScene && !c.gameObject.destroyed && c.gameObject.activeInHierarchy;
        static bool LiveEnabled(Component c) => Live(c) && (!(c is Behaviour b) || b.enabled);
        static List<Component> AllComponents() => SceneObjects().SelectMany(g => g.components).ToList();

        public static void Frame()
        {
            // (1) Start, then a pending level load.
            foreach (var c in AllComponents().Where(c => !c.started))
            {
                if (c.started || !LiveEnabled(c)) continue;
                c.started = true;
                if (c is MonoBehaviour) Call(c, "Start");
            }
            if (pendingLoad != null) { string n = pendingLoad; pendingLoad = null; LoadScene(n); }

            // (2) Update, newest objects first, as Find prefers the newest; each object's components in the order they were added.
            foreach (var c in SceneObjects().Reverse().SelectMany(g => g.components).Where(c => c is MonoBehaviour && c.started).ToList())
                if (LiveEnabled(c)) Call(c, "Update");

            // (3) Physics.
            float dt = Time.deltaTime;
            // Unity steps physics at a fixed timestep before Update and resolves collisions; here
            // there is one step per frame after Update, and it only adds gravity to velocity and
            // velocity to position.
            foreach (var rb in AllComponents().OfType<Rigidbody>())
            {
                if (!Live(rb)) continue;
                if (rb.useGravity) rb.velocity += Physics.gravity * dt;
                rb.transform.position += rb.velocity * dt;
            }

            // (4) OnGUI.
            GUI.BeginFrame();
            foreach (var gt in AllComponents().OfType<GUITexture>())
                if (LiveEnabled(gt)) GUI.records.Add(new GUIRecord("GUITexture", gt.texture == null ? "" : gt.texture.name, gt.pixelInset));
            // Called once per frame here, whereas Unity calls OnGUI at least twice a frame, once
            // for layout and once for repaint, and again for each input event.
            foreach (var c in AllComponents().Where(c => c is MonoBehaviour && c.started))
                if (LiveEnabled(c)) Call(c, "OnGUI");
            drawn = GUI.records;

            // (5) Gizmos.
            frameIcons = new List<GizmoIcon>();
            foreach (var c in AllComponents().Where(c => c is MonoBehaviour))
                if (LiveEnabled(c)) Call(c, "OnDrawGizmos");
            icons = frameIcons;

            // (6) End of frame.
            float newTime = Time.time + dt;
            for (int i = destroyLater.Count - 1; i >= 0; i--)
                if (destroyLater[i].due <= newTime + 1e-5f) { destroyNow.Add(destroyLater[i].obj); destroyLater.RemoveAt(i); }
            var doomed = destroyNow.ToList();
            destroyNow.Clear();
            foreach (var o in doomed) Kill(o);
            objects.RemoveAll(g => g.destroyed);
            foreach (var a in objects.SelectMany(g => g.components).OfType<AudioSource>().ToList()) a.Advance(FrameTime);
            if (PlayerPrefs.dirty) PlayerPrefs.Write();
            Input.Clear(); dragQueued = false;
            Time.time = newTime;
        }

        static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var builder)) throw new InvalidOperationException("Scene '" + name + "' is not registered");
            foreach (var g in objects.ToList())
                if (g.inScene && !g.destroyed && g.transform.parent == null && !g.kept) Kill(g);
            objects.RemoveAll(g => g.destroyed);
            Application.loadedLevelName = name;
            building++;
            try { builder(); }
            finally { building--; }
            foreach (var g in objects.ToList()) AwakePending(g);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (!Object.Alive(obj)) return;
            if (t <= 0) destroyNow.Add(obj); else destroyLater.Add((obj, Time.time + t));
        }

        static void Kill(Object o)
        {
            if (!Object.Alive(o)) return;
            if (o is GameObject g)
            {
                foreach (var ch in g.transform.children.ToList()) Kill(ch.gameObject);
                foreach (var c in g.components) c.destroyed = true;
                g.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (o is Transform)
                Logs.Add("Can't destroy Transform component of '" + o.name + "'.");
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        // Awake for the not yet awoken components of an active in-scene object and its children.
        internal static void AwakePending(GameObject g)
        {
            if (building > 0 || !g.inScene || g.destroyed || !g.activeInHierarchy) return;
            foreach (var c in g.components.ToList())
            {
                if (c.awoken || c.destroyed) continue;
                c.awoken = true;
                if (c is MonoBehaviour) Call(c, "Awake");
            }
            foreach (var ch in g.transform.children.ToList()) AwakePending(ch.gameObject);
        }

        static void Call(Component c, string name)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                // A Start written as an IEnumerator coroutine is only invoked here, which builds
                // the iterator without running any of its body; Unity runs such a Start as a
                // coroutine.
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e)
            {
                Exception ex = e.InnerException ?? e;
                string line = type.Name + "." + name + ": " + ex.GetType().Name + ": " + ex.Message;
                Errors.Add(line);
                Logs.Add(line);
            }
        }
    }

    // Instantiate: copies a GameObject hierarchy the way Unity's serialisation does.
    static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject root = original as GameObject ?? (original as Component)?.gameObject;
            if (root == null) throw new ArgumentException("Only GameObjects and components can be instantiated here.");
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component from, Component to)>();
            GameObject copy;
            Host.building++;
            try
            {
                copy = CopyTree(root, null, map, pairs);
                copy.name = root.name + "(Clone)";
                copy.transform.localPosition = position ?? root.transform.position;
                copy.transform.localRotation = rotation ?? root.transform.rotation;
                foreach (var (from, to) in pairs) CopyFields(from, to, map);
            }
            finally { Host.building--; }
            Host.AwakePending(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(src.name) { tag = src.tag, active = src.active };
            map[src] = g;
            map[src.transform] = g.transform;
            if (parent != null) g.transform.parent = parent;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            foreach (var c in src.components.ToList())
            {
                if (c is Transform || c.destroyed) continue;
                var n = g.AddComponent(c.GetType());
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var ch in src.transform.children.ToList())
                if (!ch.gameObject.destroyed) CopyTree(ch.gameObject, g.transform, map, pairs);
            return g;
        }

        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;

        // The fields Unity serialises here: public ones of value types, strings, engine objects,
        // and arrays or lists of those, copied into new containers.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Unity also copies private fields marked SerializeField and public fields of
            // serializable custom classes; here only public, non-readonly fields of the kinds
            // Serialisable accepts are set, so any other field of a clone keeps the value the new
            // component started with.
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    if (!f.IsInitOnly && Serialisable(f.FieldType))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static bool Serialisable(Type t) =>
            t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsArray && Serialisable(t.GetElementType()))
            || (IsList(t) && Serialisable(t.GetGenericArguments()[0]));

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList l when IsList(v.GetType()):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in l) list.Add(CopyValue(item, map));
                    return list;
                default: return v;
            }
        }
    }
}
