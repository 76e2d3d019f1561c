// Stand-in for the Unity engine: not Unity, only the members the game's scripts call.
// Objects, components and the transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static GameObject Instantiate(GameObject original) => Engine.Spawn(Clone(original, null));

        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which gives the clone that
        /// rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Clone(original, null);
            clone.transform.position = position;
            return Engine.Spawn(clone);
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            var copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name)
            {
                tag = original.tag, activeSelf = original.activeSelf
            };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            foreach (Component component in original.components)
            {
                // Fields are copied as they are, so a reference to an object inside the original's
                // hierarchy still points there; Unity's Instantiate redirects such references to
                // the matching copies.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children)
                Clone(child.gameObject, copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(o => o.tag == tag);
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // World position is the parents' positions plus the local one, ignoring their rotation
            // and scale, which Unity applies.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 world = position;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// Moves in world space; Unity's Translate with no space argument moves relative to the
        /// object's own rotation.
        /// </summary>
        public void Translate(Vector3 translation) => position += translation;

        public void Rotate(Vector3 eulers) => eulerAngles += eulers;

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
