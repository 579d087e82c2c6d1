// Stand-in for the Unity engine's scene objects: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform. Plain versions of what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Plain scene objects: each GameObject keeps its own component list and is registered with
    /// Host, transforms form a parent/child tree that derives world position and rotation from
    /// local values, and Instantiate copies a hierarchy and remaps its references before waking it.
    /// </summary>
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>False for null and for what has been destroyed.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>Takes effect at the end of the frame, or once t seconds have passed.</summary>
        public static void Destroy(Object obj, float t = 0) => Host.destroys.Add((obj, Time.time + t));

        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.kept = true;

        /// <summary>
        /// Copies a hierarchy with its components. Fields that point into the original point at the
        /// copies; [NonSerialized] fields keep the values a new component has. The copy wakes once whole.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            Host.holding++;
            // Only a GameObject works here; a component argument throws InvalidCastException,
            // unlike Unity, which copies the component's GameObject and returns the copied
            // component.
            GameObject copy = Copy((GameObject)(Object)original, null, copies);
            foreach (var (from, to) in copies)
            {
                if (from is Component)
                {
                    CopyFields(from, to, copies);
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Release();
            return (T)(Object)copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name, original.transform.GetType()) { tag = original.tag };
            copy.activeSelf = original.activeSelf;
            copy.transform.SetParent(parent);
            copies[original] = copy;
            foreach (Component c in original.components)
            {
                copies[c] = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
        {
            for (Type t = from.GetType(); t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields are copied too, unlike Unity, which copies only serialized
                    // fields; other reference values are shared, not deep-copied, and only Object
                    // arrays, not lists, are remapped.
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), copies));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o && copies.TryGetValue(o, out Object copy))
            {
                return copy;
            }
            if (value is Object[] array)
            {
                var mapped = (Object[])array.Clone();
                for (int i = 0; i < mapped.Length; i++)
                {
                    mapped[i] = (Object)Remap(mapped[i], copies);
                }
                return mapped;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool kept;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
            Host.all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Scripts that first become active in hierarchy here wake now.</summary>
        public void SetActive(bool value)
        {
            // Turning an object on calls only Awake and turning it off calls nothing, unlike
            // Unity, which also calls OnEnable and OnDisable.
            activeSelf = value;
            if (value && Host.holding == 0)
            {
                Host.Wake(GetComponentsInChildren<MonoBehaviour>());
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>This object's and its active descendants' components of type T.</summary>
        public T[] GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.Where(c => c.gameObject.activeSelf)
                .SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            components.Add(component);
            if (component is MonoBehaviour script && Host.holding == 0 && activeInHierarchy)
            {
                Host.Wake(new[] { script });
            }
            return component;
        }

        /// <summary>
        /// Calls the named method on every script of this object that has one, private ones too.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            object[] args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                // A value reaches only one-parameter methods, so a zero-parameter receiver is
                // skipped, unlike Unity, which calls it and drops the argument.
                received |= Host.Call(script, methodName, args);
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>The object at a path of names from a root, such as "Canvas/RuntimeUI".</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/', 2);
            // The first name is matched only among roots, and inactive objects are found too,
            // unlike Unity, which finds any active object with that name.
            Transform root = Host.all.FirstOrDefault(g => g.transform.parent == null && g.name == parts[0])?.transform;
            return (parts.Length == 1 ? root : root?.Find(parts[1]))?.gameObject;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag => owner.tag;
        public override string name => owner.name;

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Host.Step(this, routine);

        public void Invoke(string methodName, float time) =>
            Host.timers.Add(new Host.Timer(this, Time.time + time, () => Host.Call(this, methodName, new object[0])));

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParent(value);
                position = p;
                rotation = r;
            }
        }

        internal void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 position
        {
            // Parent scale is ignored, unlike Unity, where it scales the child's world position.
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>The child with that name, or the descendant at a path such as "a/b".</summary>
        public Transform Find(string n) =>
            n.Split('/').Aggregate(this, (t, part) => t?.children.FirstOrDefault(c => c.name == part));

        /// <summary>Moves along this transform's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // This is plain localPosition, unlike Unity, where it is measured from the anchors.
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
