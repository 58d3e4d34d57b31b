// Stand-in for the Unity engine's object model (Object, GameObject, the components): only the
// members that the game's scripts and the example host call. It is not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object counts as null.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject original works here, the rotation is ignored and the clone gets no
        /// parent; Unity also clones components and applies the rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            ((GameObject)original).Clone(position);

        /// <summary>
        /// The object and its children leave the scene at once; Unity's Destroy waits until the end
        /// of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj) obj.Remove();
        }

        internal virtual void Remove() => destroyed = true;

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Add(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                Add(type);
            Host.Scene.Add(this);
            Host.Wake(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Host.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        public T AddComponent<T>() where T : Component
        {
            T added = (T)Add(typeof(T));
            Host.Wake(this);
            return added;
        }

        private Component Add(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // Like a prefab's instantiation: the same components with their public fields copied, and
        // the clone's Awake once all are set.
        internal GameObject Clone(Vector3 position)
        {
            GameObject clone = new GameObject(name + "(Clone)", transform.GetType()) { tag = tag, active = false };
            for (int i = 0; i < components.Count; i++)
            {
                Component copy = i == 0 ? clone.transform : clone.Add(components[i].GetType());
                foreach (FieldInfo field in components[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(copy, field.GetValue(components[i]));
            }
            clone.transform.position = position;
            clone.SetActive(active);
            return clone;
        }

        internal override void Remove()
        {
            base.Remove();
            foreach (Component c in components)
                c.destroyed = true;
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Remove();
            transform.SetParent(null);
            Host.Scene.Remove(this);
        }

        private static IEnumerable<GameObject> Active => Host.Scene.Where(g => g.activeInHierarchy).ToArray();
        public static GameObject Find(string name) => Active.FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that no object uses just gives null here; Unity throws for a tag that is not
        /// defined in the project.
        /// </summary>
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => Active.FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Active.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Awake, Start and Update are found by name, private or public, on the class or a base.
        internal void Send(string message)
        {
            for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    /// <summary>Positions are screen pixels; a child keeps its offset from its parent.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 local;

        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? local : parent.position + local;
            set => local = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
            Host.Wake(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class Canvas : Behaviour { }
}
