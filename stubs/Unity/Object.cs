// Stand-in for the Unity engine, written for this project: objects, components and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Base of the engine's objects; a destroyed object equals null and converts to false.
    /// </summary>
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        internal bool destroyed;

        public virtual string name { get; set; }

        public int GetInstanceID()
        {
            return id;
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Equals compares references only, so a destroyed object's Equals(null) is false here,
        /// while == gives true. Unity's Equals follows the same null rule as its ==.
        /// </summary>
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => id;
        public override string ToString() => $"{name} ({GetType().FullName})";

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }

        /// <summary>
        /// Destroys a GameObject or a component at the end of the frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            Host.Destroy(o);
        }

        /// <summary>
        /// This stub marks the root of the hierarchy as kept, so passing a child keeps the whole
        /// hierarchy. Unity only acts on root objects and warns when given any other object.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            ((o as Component)?.gameObject ?? (GameObject)o).transform.root.gameObject.kept = true;
        }

        /// <summary>
        /// Copies the object, its children and its components with their field values; references
        /// inside the copied hierarchy point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            Host.Clone((original as Component)?.gameObject ?? original as GameObject, null, map);
            foreach (var copy in map.Values.OfType<Component>())
            {
                Host.Remap(copy, map);
            }
            return (T)map[original];
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.components.Where(Host.Live).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Host.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Adds a component; a RectTransform takes the place of the Transform, as on a UI object.
        /// Its Awake and OnEnable come at the next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake, and OnEnable when the object is active, before AddComponent
            // returns, not a frame later.
            var component = new T();
            Host.Serialize(component);
            return (T)AddComponent(component);
        }

        internal Component AddComponent(Component component)
        {
            component.gameObject = this;
            if (component is Transform t)
            {
                components.Remove(transform);
                Host.components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            if (!prefab)
            {
                Host.components.Add(component);
            }
            return component;
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive && !value)
            {
                Host.Disable(this);
            }
        }

        public bool CompareTag(string other)
        {
            return tag == other;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Searches this object, then its active children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            // The object's own component is returned even when the object itself is inactive.
            // Unity's GetComponentInChildren without includeInactive returns components only from
            // active objects.
            T found = GetComponent<T>();
            foreach (var child in transform.children)
            {
                if (found == null && child.gameObject.activeSelf)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found == null && transform.parent != null ? transform.parent.gameObject.GetComponentInParent<T>() : found;
        }

        public static GameObject Find(string name)
        {
            // The whole name is compared as it stands. Unity's Find treats a name containing '/'
            // as a path through the hierarchy.
            return Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Host.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }
    }

    public class Component : Object
    {
        internal bool awoken, enabledCalled, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public bool CompareTag(string other) => gameObject.CompareTag(other);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        /// <summary>
        /// Turning it off calls OnDisable at once; turning it on calls OnEnable at the next frame.
        /// </summary>
        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                if (!value)
                {
                    Host.Disable(this);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Host.coroutines.Remove(routine);
        }
    }

    public class ScriptableObject : Object
    {
    }

    /// <summary>
    /// Position, rotation and scale, local to the parent; a child follows its parent.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Setting the parent keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Attach(value);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 position
        {
            // Only the parent's own localScale scales the offset, so a grandparent's scale does
            // not reach this child. In Unity every ancestor's scale applies.
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.localScale, localPosition);
            set => localPosition = parentTransform == null ? value : Vector3.Scale(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), Vector3.Inverse(parentTransform.localScale));
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        /// <summary>
        /// Moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }
    }

    /// <summary>
    /// The transform of a UI object.
    /// </summary>
    public class RectTransform : Transform
    {
        /// <summary>
        /// This is a plain field with no link to localPosition or position, unlike Unity's
        /// anchoredPosition, which moves the transform.
        /// </summary>
        public Vector2 anchoredPosition;
    }
}
