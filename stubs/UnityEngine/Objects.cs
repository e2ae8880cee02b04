// Stand-in for the Unity engine (UnityEngine): scene objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Destroyed objects compare equal to null and convert to false, as in Unity, but destruction
    /// only sets a flag that Host applies at the end of the frame.
    /// </summary>
    public class Object
    {
        string objName = "";
        internal bool destroyed;

        public virtual string name { get => objName; set => objName = value; }

        internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool la = Alive(a), lb = Alive(b);
            if (!la || !lb) return la == lb;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static Object Instantiate(Object original) => Cloner.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Cloner.Clone(original, position, rotation);
        public static void Destroy(Object obj) => Host.ScheduleDestroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Host.ScheduleDestroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        internal bool kept;
        internal bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.Register(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public GUITexture guiTexture => GetComponent<GUITexture>();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Host.AwakePending(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        // Unity leaves the order undefined where several objects match; here the newest wins, so an
        // object just loaded with a scene is found before one kept from the scene before.
        public static GameObject Find(string name) => Host.SceneObjects().LastOrDefault(g => g.name == name);
        /// <summary>
        /// Any tag string is accepted and gives null when nothing carries it, unlike Unity, which
        /// throws when the tag is not defined in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.SceneObjects().LastOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => gameObject.renderer;
        public GUITexture guiTexture => gameObject.guiTexture;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }

        public Vector3 position
        {
            // With no scale kept, a child's world position is its parent's rotation applied to its
            // local position, plus the parent's position; Unity also multiplies by the parent's
            // scale.
            get => parentT == null ? localPos : parentT.rotation * localPos + parentT.position;
            set => localPos = parentT == null ? value : parentT.rotation.Inverse() * (value - parentT.position);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT == null ? value : parentT.rotation.Inverse() * value;
        }

        public Transform parent
        {
            get => parentT;
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                parentT?.children.Remove(this);
                parentT = value;
                if (value != null)
                {
                    value.children.Add(this);
                    SetInScene(value.gameObject.inScene);
                }
                position = p; rotation = r;
            }
        }

        internal void SetInScene(bool inScene)
        {
            gameObject.inScene = inScene;
            foreach (var c in children) c.SetInScene(inScene);
        }

        public int GetChildCount() => children.Count;
        /// <summary>
        /// Matches only a direct child's full name, whereas Unity's Transform.Find also follows
        /// slash-separated paths.
        /// </summary>
        public Transform FindChild(string name) => children.FirstOrDefault(c => Alive(c) && c.name == name);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude < 1e-12f) return;
            rotation = Quaternion.LookRotation(d, Vector3.up);
            if (parentT == null) localRot = localRot.Clean();
        }

        public void Rotate(Vector3 axis, float angle) => localRot = (localRot * Quaternion.AngleAxis(angle, axis)).Clean();
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRot = (localRot * Quaternion.Euler(xAngle, yAngle, zAngle)).Clean();
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
    }
}
