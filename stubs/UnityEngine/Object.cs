// Stand-in for the Unity engine: objects, components and the transform hierarchy, written from what the game calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static System.Reflection.BindingFlags;

#pragma warning disable CS0660, CS0661 // == compares references, as object.Equals does

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        internal Object Clone() => (Object)MemberwiseClone();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = original.Copy(copies);
            foreach (var component in copies.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(Instance | Public | NonPublic | DeclaredOnly))
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var valueCopy))
                            field.SetValue(component, valueCopy);
            copy.template = false;
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var behaviour in copy.Hierarchy().SelectMany(g => g.components).OfType<MonoBehaviour>())
                Engine.Call(behaviour, "Awake");
            return copy;
        }

        /// <summary>
        /// This takes only a GameObject, whereas Unity's Destroy also removes a single component.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.destroying.Add(obj);

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).root.kept = true;

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live<T>().ToArray();
    }

    public class GameObject : Object
    {
        public int layer;
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool template, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        internal GameObject root => transform.parent ? transform.parent.gameObject.root : this;

        internal bool live => !destroyed && !root.template;

        internal IEnumerable<GameObject> Hierarchy() => transform.children.SelectMany(child => child.gameObject.Hierarchy()).Prepend(this);

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)Clone();
            copies[this] = copy;
            Engine.objects.Add(copy);
            copy.components = components.ConvertAll(component => (Component)(copies[component] = component.Clone()));
            copy.transform = (Transform)copies[transform];
            copy.transform.children = transform.children.ConvertAll(child => child.gameObject.Copy(copies).transform);
            return copy;
        }

        /// <summary>
        /// This matches the exact name only, whereas Unity's Find also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.live && g.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour && live)
                Engine.Call(behaviour, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // A child follows its parent's position; rotations are each object's own.
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        /// <summary>
        /// The angles are kept exactly as set, so -10 stays -10, whereas Unity reads Euler angles
        /// back in the range 0 to 360.
        /// </summary>
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get => parentTransform ? parentTransform.position + localPosition : localPosition;
            set => localPosition = parentTransform ? value - parentTransform.position : value;
        }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = eulerAngles };
            set => eulerAngles = value.eulerAngles;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var worldPosition = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
            }
        }
    }
}
