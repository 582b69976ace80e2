// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and the behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }

        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>
        /// Only a GameObject can be copied here, and any other object throws on the cast, while
        /// Unity also instantiates components and assets.
        /// </summary>
        public static Object Instantiate(Object original) { return Host.Clone((GameObject)original); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Host.Clone((GameObject)original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static void Destroy(Object o) { if (o) Host.DestroyLater(o); }

        public static void DestroyImmediate(Object o) { if (o) Host.DestroyNow(o); }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            // The whole tree of a child object is kept here, while Unity applies DontDestroyOnLoad
            // only to root objects and warns for a child.
            if (go) go.transform.root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, kept, selfActive = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            this.prefab = prefab;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        /// <summary>Hierarchical: an object under an inactive parent is inactive.</summary>
        public bool active
        {
            get { return selfActive && (transform.parent == null || transform.parent.gameObject.active); }
            set { selfActive = value; }
        }

        internal bool InScene { get { return !destroyed && !transform.root.gameObject.prefab; } }

        public void SetActiveRecursively(bool state)
        {
            selfActive = state;
            foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
        }

        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.FirstOrDefault(c => c is T && !c.destroyed);
        }

        public Component[] GetComponents(Type type)
        {
            return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponents(need.type).Length == 0) AddComponent(need.type);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (InScene && active) Host.Wake(c);
            return c;
        }

        public void SendMessage(string methodName) { Host.Send(this, methodName, new object[0]); }

        public void SendMessage(string methodName, object value) { Host.Send(this, methodName, new[] { value }); }

        public static GameObject Find(string name)
        {
            // The name must match whole, while Unity's Find also takes a slash-separated path
            // through the hierarchy.
            return Host.Live().FirstOrDefault(g => g.name == name && g.active);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Host.Live().FirstOrDefault(g => g.tag == tag && g.active);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.Live().Where(g => g.tag == tag && g.active).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public Collider collider { get { return go.collider; } }
        public Renderer renderer { get { return go.renderer; } }
        public Animation animation { get { return go.GetComponent<Animation>(); } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        /// <summary>
        /// Writes to standard output, while Unity's print goes to its log as Debug.Log does.
        /// </summary>
        public static void print(object message) { Console.WriteLine(message); }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            // World position is the sum of local offsets here, while Unity also applies each
            // parent's rotation and scale.
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Transform Find(string name) { return children.FirstOrDefault(c => !c.destroyed && c.name == name); }

        public IEnumerator GetEnumerator() { return children.Where(c => !c.destroyed).ToList().GetEnumerator(); }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
