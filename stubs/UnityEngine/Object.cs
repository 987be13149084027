// Stands in for Unity (UnityEngine): objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // Unity's null: == is overridden, Equals stays by reference.
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>A destroyed Object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original) => Engine.Copy(original, null, null);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Copy(original, position, rotation);
        /// <summary>Destroys at the end of the frame that is t seconds away.</summary>
        public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add((obj, Time.time + t));
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, live, keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (live && was != activeInHierarchy) Engine.Broadcast(this, value);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (live && activeInHierarchy && component is MonoBehaviour behaviour) Engine.Enable(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Self first, then the children depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            // Every child is searched, active or not, unlike Unity, whose GetComponentInChildren
            // skips inactive objects unless asked to include them.
            foreach (Transform child in transform)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public static GameObject Find(string name) => Engine.Live.FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList()) received |= Engine.Call(behaviour, methodName);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                if (this is MonoBehaviour behaviour && gameObject.live && gameObject.activeInHierarchy)
                {
                    if (value) Engine.Enable(behaviour); else Engine.Disable(behaviour);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, on;
        /// <summary>Running coroutines with the time each may go on.</summary>
        internal readonly Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();

        public void StartCoroutine(IEnumerator routine)
        {
            routines[routine] = 0;
            Engine.Advance(this, routine);
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                var local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
                var scale = parent.lossyScale;
                localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
            }
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        /// <summary>Keeps the world position and rotation.</summary>
        public void SetParent(Transform newParent)
        {
            var (worldPosition, worldRotation) = (position, rotation);
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            (position, rotation) = (worldPosition, worldRotation);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Write(message);
        /// <summary>
        /// Warnings and errors differ from plain logs only by a text prefix in the host log, unlike
        /// Unity, which gives each log entry a type.
        /// </summary>
        public static void LogWarning(object message) => EngineHost.Write("Warning: " + message);
        public static void LogError(object message) => EngineHost.Write("Error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// The URL is only logged; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Open URL: " + url);
    }
}
