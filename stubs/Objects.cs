// Stand-in for Unity's object model: Object (with Unity's null for destroyed objects), GameObject,
// Component, Transform, RectTransform, Behaviour and MonoBehaviour, and the message calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object o, float t = 0) => Engine.Destroy(o, t);
        /// <summary>
        /// A component is copied alone here, still pointing at its source GameObject and absent
        /// from its component list; Unity instead clones the component's whole GameObject and
        /// returns the copy's matching component.
        /// </summary>
        public static Object Instantiate(Object o) => o is GameObject g ? Engine.Clone(g) : o.Copy();
        internal virtual Object Copy() => (Object)MemberwiseClone();
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool asset;
        bool active = true;
        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is accepted as a tag and any int as a layer in this stub; Unity throws for a
        /// tag not defined in the project and rejects layers outside 0 to 31.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            // Of the listed component types only RectTransform is acted on, to choose the
            // transform, and none is added as a component; Unity adds every listed type.
            SetTransform(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
        }

        internal GameObject(string name, Transform t) { this.name = name; SetTransform(t); Engine.objects.Add(this); }

        void SetTransform(Transform t) { t.go = this; transform = t; comps.Add(t); }
        public GameObject gameObject => this;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool live => !destroyed && !asset && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Activate(this, value);
        }

        public T GetComponent<T>() where T : class => comps.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            c.go = this;
            comps.Add(c);
            if (!Engine.loading && live && c is Behaviour b) Engine.Wake(b);
            return c;
        }

        public void SendMessage(string method, object value = null)
        {
            // A message that no behaviour defines is skipped silently, where Unity's default
            // options log an error for a missing receiver.
            foreach (var b in comps.OfType<MonoBehaviour>().ToList()) Engine.Call(b, method, value);
        }

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(g => g.name == name && g.live);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() where T : class => go.GetComponent<T>();
        public AudioSource audio => GetComponent<AudioSource>();
        /// <summary>
        /// MemberwiseClone copies every field, private and non-serialized ones included, and the
        /// copy shares any list or other reference-type field with the source; Unity's Instantiate
        /// copies only serialized fields and gives the copy its own collections.
        /// </summary>
        internal virtual Component CloneFor(GameObject g) { var c = (Component)MemberwiseClone(); c.go = g; return c; }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal override Component CloneFor(GameObject g)
        {
            var t = (Transform)base.CloneFor(g);
            t.parentT = null;
            t.children = new List<Transform>();
            return t;
        }

        internal void Attach(Transform p) { parentT?.children.Remove(this); parentT = p; p?.children.Add(this); }

        public Transform parent
        {
            get => parentT;
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                Attach(value);
                position = p;
                rotation = r;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
            }
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (worldPositionStays) parent = p;
            else Attach(p);
        }

        internal Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 l = Quaternion.Inverse(parentT.rotation) * (value - parentT.position), s = parentT.lossyScale;
                localPosition = new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        /// <summary>
        /// Only direct children are matched by exact name; Unity's Transform.Find also accepts a
        /// slash-separated path down the hierarchy.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (awoken && go.live) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal override Component CloneFor(GameObject g)
        {
            var b = (Behaviour)base.CloneFor(g);
            b.awoken = b.started = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string method)
        {
            Coroutine c = StartCoroutine((IEnumerator)Engine.Find(GetType(), method, 0).Invoke(this, null));
            c.method = method;
            return c;
        }

        /// <summary>Stops this behaviour's coroutines that StartCoroutine(method) started.</summary>
        public void StopCoroutine(string method) => Engine.StopCoroutine(this, method);

        public void Invoke(string method, float time) => Engine.invokes.Add((this, method, Time.time + time));
    }

    public class HideInInspector : Attribute { }

    public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }

    public static partial class Engine
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Finds a message method by name in the type or its bases, of any visibility.</summary>
        internal static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        /// <summary>Calls a message if the behaviour has it; an exception is logged, as Unity does.</summary>
        internal static void Call(Behaviour b, string name, object arg = null)
        {
            var m = arg != null ? Find(b.GetType(), name, 1) : null;
            try
            {
                if (m != null) { m.Invoke(b, new[] { arg }); return; }
                Find(b.GetType(), name, 0)?.Invoke(b, null);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && b.go.live) Call(b, "OnEnable");
        }

        /// <summary>The object and its children; with active, only the children that are active themselves.</summary>
        internal static IEnumerable<GameObject> Tree(GameObject g, bool active) => new[] { g }.Concat(g.transform.children
            .Where(c => !active || c.gameObject.activeSelf).SelectMany(c => Tree(c.gameObject, active)));

        /// <summary>Sends Awake and OnEnable (or OnDisable) through a hierarchy whose activity changed.</summary>
        internal static void Activate(GameObject root, bool on)
        {
            foreach (var g in Tree(root, true).Where(g => !g.asset).ToList())
                foreach (var b in g.comps.OfType<Behaviour>().ToList())
                    if (on) Wake(b);
                    else if (b.awoken && b.enabled) Call(b, "OnDisable");
        }

        internal static GameObject Clone(GameObject src)
        {
            var map = new Dictionary<object, object>();
            GameObject root = Copy(src, null, map);
            root.name = src.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            root.transform.localPosition = src.transform.position;
            root.transform.localRotation = src.transform.rotation;
            if (!loading) Activate(root, true);
            return root;
        }

        static GameObject Copy(GameObject s, Transform parent, Dictionary<object, object> map)
        {
            var t = (Transform)s.transform.CloneFor(null);
            var g = new GameObject(s.name, t) { tag = s.tag, layer = s.layer };
            if (!s.activeSelf) g.SetActive(false);
            t.Attach(parent);
            map[s] = g;
            map[s.transform] = t;
            foreach (var c in s.comps.Skip(1)) { var n = c.CloneFor(g); g.comps.Add(n); map[c] = n; }
            foreach (var child in s.transform.children) Copy(child.gameObject, t, map);
            return g;
        }

        /// <summary>Points the copy's references to objects inside the copied hierarchy at their copies.</summary>
        static void Remap(Component c, Dictionary<object, object> map)
        {
            if (c is Transform) return;
            // Only direct Object fields and Object arrays are remapped; a List of Objects in the
            // copy keeps pointing into the source hierarchy, where Unity remaps serialized lists
            // too.
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
