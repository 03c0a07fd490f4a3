// Stand-in of the Unity engine (no rendering): objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Gone => destroyed;

        /// <summary>False for null and for a destroyed object.</summary>
        public static implicit operator bool(Object o) => (object)o != null && !o.Gone;

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

        public static void Destroy(Object obj, float t) => Engine.Run(null, Later(obj), t, false);

        static IEnumerator Later(Object obj)
        {
            Destroy(obj);
            yield break;
        }

        /// <summary>Clones the original's object and children into the scene; Awake runs before it returns.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(object)original).gameObject;
            var copy = Engine.Clone(source, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!Engine.loading && copy.activeSelf) Engine.Wake(copy);
            return original is GameObject ? copy as T : (T)(object)copy.components[source.components.IndexOf((Component)(object)original)];
        }

        /// <summary>The first component of type T on an active object.</summary>
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        internal override bool Gone => gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>Itself first, then its children depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            foreach (var child in transform.children)
                if (found == null) found = child.GetComponentInChildren<T>();
            return found;
        }

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine, 0, true);

        /// <summary>Calls the named method after time seconds, then every repeatRate seconds (scaled time).</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Run(this, Repeat(methodName, repeatRate), time, false);

        IEnumerator Repeat(string methodName, float repeatRate)
        {
            while (true)
            {
                Engine.Call(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        /// <summary>Host-facing: a new object in the scene, active, with a transform.</summary>
        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Awake runs on the first activation outside a scene's build.</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && !Engine.loading && activeInHierarchy) Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Host-facing.</summary>
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Host-facing: Awake runs at once when the object is active and no scene is being built.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (!Engine.loading && activeInHierarchy) Engine.Wake(this);
            return component;
        }
    }

    /// <summary>Positions only: no rotation or scale, so right and up are the world axes.</summary>
    public class Transform : Component
    {
        internal Vector3 local;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Quaternion rotation { get; set; }

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 right => new Vector3(1, 0, 0);

        public Vector3 up => new Vector3(0, 1, 0);

        /// <summary>The world position stays; from then on the child moves with its parent.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        /// <summary>Host-facing.</summary>
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
