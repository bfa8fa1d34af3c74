// Stand-in for the Unity 4 engine (not Unity's code): objects, components, behaviours, messages and
// the transform hierarchy, behaving as Unity does where the game's scripts depend on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        // A destroyed object counts as null, as in Unity.
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.DestroyAt(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.DestroyAt(obj, t);
        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? obj as GameObject).transform.root.gameObject.keep = true;

        public static Object Instantiate(Object original)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = (original as Component)?.gameObject ?? (GameObject)original;
            // The copy always starts active here, even when the source is inactive. Unity's clone
            // keeps the source's active state.
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            // Only the source object's own components are copied, and its children are not.
            // Unity's Instantiate copies the whole hierarchy under the object.
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone also copies the awake and started flags. A clone of a behaviour
                // that has already woken therefore gets no Awake when it is attached, only
                // OnEnable, and no new Start. Unity calls Awake on every script of an instantiated
                // copy. Reference fields are shared with the source rather than deep-copied.
                var clone = (Component)c.MemberwiseCloneOf();
                clone.gameObject = copy;
                copy.Attach(clone);
            }
            return original is Component ? copy.components.First(c => c.GetType() == original.GetType()) : copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, keep;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            if (before != activeInHierarchy) Engine.Activation(this, activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; Attach(c); return c; }
        internal void Attach(Component c)
        {
            components.Add(c);
            if (c is MonoBehaviour b && !Engine.building && activeInHierarchy) Engine.Wake(b);
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public Renderer renderer => GetComponent<Renderer>();

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] parts = name.Trim('/').Split('/', 2);
                return Engine.objects.Where(o => o.transform.parent == null && o.name == parts[0] && o.activeInHierarchy)
                    .Select(o => o.transform.Find(parts[1])).FirstOrDefault(t => t != null && t.gameObject.activeInHierarchy)?.gameObject;
            }
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        // Reaches public and private methods of every behaviour, with no parameter or one.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Engine.Method(b.GetType(), methodName, value != null ? 1 : 0) ?? Engine.Method(b.GetType(), methodName, value != null ? 0 : 1);
                if (m == null) continue;
                received = true;
                var args = m.GetParameters().Length == 0 ? null : new[] { value };
                object result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
                if (result is IEnumerator routine) b.StartCoroutine(routine);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        // Itself first, then its active children, depth first.
        public T GetComponentInChildren<T>() where T : Component
        {
            if (!gameObject.activeInHierarchy) return null;
            return GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, null, options);
        internal object MemberwiseCloneOf() => MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour b && gameObject.activeInHierarchy && b.awake) Engine.Call(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;
        public static void print(object message) => Debug.Log(message);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
    }

    public sealed class Coroutine { }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Keeps the world position, rotation and scale, as Unity does.
                Vector3 p = position, s = lossyScale; Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p; rotation = r;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
            }
        }
        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
        public void Translate(Vector3 translation) => position += rotation * translation;

        // A child by name, or a path of names separated by '/'.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }
        public Transform FindChild(string name) => Find(name);
    }
}
