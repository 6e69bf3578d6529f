// Stand-in for the engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform). It is not the engine: it keeps a flat scene list that Host.Frame plays.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] internal bool destroyed;

        internal virtual bool Gone => destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Gone, bNull = b is null || b.Gone;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o is null && Gone;
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            if (obj is not null) Host.destroyQueue.Add(obj);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(GameObject from, GameObject to)>();
            CopyTree(source, parent, map, pairs);
            foreach (var (from, to) in pairs)
                for (int i = 1; i < from.components.Count; i++)
                    CopyFields(from.components[i], to.components[i], map);
            GameObject root = (GameObject)map[source];
            root.transform.position = position;
            root.transform.rotation = rotation;
            Host.AwakeAll(pairs.Select(p => p.to));
            return (T)map[original];
        }

        static void CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map, List<(GameObject, GameObject)> pairs)
        {
            var to = new GameObject(from.name) { tag = from.tag, activeSelf = from.activeSelf };
            map[from] = to;
            map[from.transform] = to.transform;
            to.transform.parent = parent;
            to.transform.SetRaw(from.transform.position, from.transform.rotation);
            foreach (var c in from.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = to;
                to.components.Add(copy);
                map[c] = copy;
            }
            pairs.Add((from, to));
            foreach (var child in from.transform.children.ToList())
                CopyTree(child.gameObject, to.transform, map, pairs);
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only public fields of game scripts, and only value, string, array or Object
                    // fields, are copied; an array is shared with the original and its objects are
                    // not remapped. Unity also copies [SerializeField] fields, lists and
                    // serializable classes, and gives the copy its own arrays.
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || engineType)) continue;
                    var type = f.FieldType;
                    if (!(type.IsValueType || type == typeof(string) || type.IsArray || typeof(Object).IsAssignableFrom(type))) continue;
                    object value = f.GetValue(from);
                    if (value is Object o && map.TryGetValue(o, out var inner)) value = inner;
                    f.SetValue(to, value);
                }
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool template;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.scene.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && !Gone && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !Gone && (transform.parent is null ? !template : transform.parent.gameObject.inScene);

        /// <summary>
        /// Only sets the flag: a script first turned on here is awoken at the next Host.Frame, and
        /// no OnEnable or OnDisable is sent, unlike Unity, which runs them inside SetActive.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);

        /// <summary>
        /// Awake waits for the next Host.Frame here, whereas Unity runs it inside AddComponent on
        /// an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>Calls the named method on every MonoBehaviour of an active object, enabled or not.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                var m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null) Host.Call(b, m, value);
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;
        internal override bool Gone => destroyed || gameObject is null || gameObject.destroyed;
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
    }

    public class Transform : Component
    {
        Vector3 m_position;
        Quaternion m_rotation = Quaternion.identity;
        Transform m_parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        internal void SetRaw(Vector3 p, Quaternion r) { m_position = p; m_rotation = r; }

        /// <summary>World position; moving a transform carries its children along.</summary>
        public Vector3 position
        {
            get => m_position;
            set
            {
                Vector3 delta = value - m_position;
                m_position = value;
                foreach (var c in children) c.position = c.position + delta;
            }
        }
        /// <summary>
        /// Setting the rotation turns this transform alone; Unity also turns the children and moves
        /// them with it.
        /// </summary>
        public Quaternion rotation { get => m_rotation; set => m_rotation = value; }
        public Vector3 right => m_rotation * new Vector3(1, 0, 0);
        public Vector3 up => m_rotation * new Vector3(0, 1, 0);
        public Vector3 forward => m_rotation * new Vector3(0, 0, 1);

        public Transform parent
        {
            get => m_parent;
            set
            {
                m_parent?.children.Remove(this);
                m_parent = value;
                value?.children.Add(this);
            }
        }

        public void LookAt(Transform target) => m_rotation = Quaternion.LookRotation(target.position - position);
    }
}
