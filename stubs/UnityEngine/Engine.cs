// Stands in for Unity (UnityEngine): the player loop that wakes objects, runs frames, coroutines and plain box
// physics, copies and destroys objects and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int nextScene = -1;
        static readonly List<GameObject> pending = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<(Collider, Collider)> touching = new List<(Collider, Collider)>();
        static bool sceneLoaded;
        static int hold;

        /// <summary>Objects made before any scene are assets; those made while a scene is built or copied wait to be woken.</summary>
        internal static void Add(GameObject g)
        {
            objects.Add(g);
            // Objects made before the first scene load count as assets here and are never woken or
            // updated, unlike Unity, where every GameObject made at run time joins the active
            // scene.
            g.asset = !sceneLoaded;
            if (g.asset) return;
            if (hold > 0) pending.Add(g); else g.live = true;
        }

        /// <summary>The woken objects that are active in the hierarchy.</summary>
        internal static IEnumerable<GameObject> Live => objects.Where(g => g.live && g.activeInHierarchy);

        internal static List<T> All<T>() => Live.SelectMany(g => g.components.OfType<T>()).ToList();

        /// <summary>Calls a message by name, public or private; false where the behaviour has none.</summary>
        internal static bool Call(MonoBehaviour behaviour, string name, params object[] args)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            try { method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken) { behaviour.awoken = true; Call(behaviour, "Awake"); }
            if (behaviour.enabled && !behaviour.on && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.on = true;
                Call(behaviour, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour behaviour)
        {
            if (behaviour.on) { behaviour.on = false; Call(behaviour, "OnDisable"); }
        }

        internal static void Broadcast(GameObject g, bool active)
        {
            foreach (var behaviour in g.components.OfType<MonoBehaviour>().ToList())
                if (active) Enable(behaviour); else Disable(behaviour);
            foreach (Transform child in g.transform)
                if (child.gameObject.activeSelf) Broadcast(child.gameObject, active);
        }

        internal static void Advance(MonoBehaviour behaviour, IEnumerator routine)
        {
            if (!routine.MoveNext()) behaviour.routines.Remove(routine);
            else behaviour.routines[routine] = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime / 2);
        }

        /// <summary>Runs the objects made inside, then wakes them once nothing is held any more.</summary>
        static void Hold(Action make)
        {
            hold++;
            make();
            if (--hold > 0) return;
            var woken = pending.ToList();
            pending.Clear();
            woken.ForEach(g => g.live = true);
            foreach (var g in woken.Where(g => !g.destroyed && g.activeInHierarchy))
                foreach (var behaviour in g.components.OfType<MonoBehaviour>().ToList()) Enable(behaviour);
        }

        internal static void Step()
        {
            Time.time += Time.deltaTime;
            foreach (var behaviour in All<MonoBehaviour>())
                if (behaviour.on && !behaviour.started) { behaviour.started = true; Call(behaviour, "Start"); }
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it on its own
            // fixed timestep, zero or more times a frame.
            Each("FixedUpdate");
            Physics();
            Each("Update");
            foreach (var behaviour in All<MonoBehaviour>())
                foreach (var routine in behaviour.routines.Keys.ToList())
                    if (behaviour.on && behaviour.routines.TryGetValue(routine, out var until) && Time.time >= until) Advance(behaviour, routine);
            Each("LateUpdate");
            foreach (var d in doomed.ToList())
                if (d.time <= Time.time) { doomed.Remove(d); DestroyNow(d.obj); }
            if (nextScene >= 0) { int index = nextScene; nextScene = -1; Load(index); }
        }

        static void Each(string message)
        {
            foreach (var behaviour in All<MonoBehaviour>())
                if (behaviour.on && behaviour.started) Call(behaviour, message);
        }

        /// <summary>Pairs with a Rigidbody on at least one side get enter messages when they start to overlap and
        /// trigger pairs an exit message when they stop; a pair whose collider is gone is dropped silently.</summary>
        static void Physics()
        {
            foreach (var body in All<Rigidbody>())
                if (body.moveTo is Vector3 target) { body.transform.position = target; body.moveTo = null; }
            var colliders = All<Collider>().Where(c => c.enabled).ToList();
            // A collider counts as on a body only if the Rigidbody is on its own object, and Touch
            // messages only that object, unlike Unity, where colliders on a Rigidbody's children
            // belong to it and messages also reach the Rigidbody's object.
            var bodies = colliders.Select(c => c.GetComponent<Rigidbody>() != null).ToList();
            var now = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                if (!bodies[i]) continue;
                for (int j = 0; j < colliders.Count; j++)
                    if ((!bodies[j] || j > i) && colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            }
            // Only enter messages and trigger exits are sent, and solid pairs are never pushed
            // apart; Unity also sends the Stay messages and OnCollisionExit, and resolves
            // collisions.
            foreach (var (a, b) in now)
                if (!touching.Contains((a, b))) Touch(a, b, a.isTrigger || b.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger)) Touch(a, b, "OnTriggerExit");
            touching = now;
        }

        static bool Valid(Collider c) => c.enabled && !c.destroyed && c.gameObject.activeInHierarchy;

        static void Touch(Collider a, Collider b, string message)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (Valid(a) && Valid(b)) Call(behaviour, message, message == "OnCollisionEnter" ? new Collision { collider = other } : (object)other);
        }

        /// <summary>New components with their serialized fields copied: references into the copied hierarchy
        /// point at the copies, lists, arrays and serializable classes are new copies.</summary>
        internal static GameObject Copy(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Hold(() =>
            {
                copy = Clone(original, null, map);
                foreach (var pair in map)
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
                if (position is Vector3 p) copy.transform.position = p;
                if (rotation is Quaternion r) copy.transform.rotation = r;
            });
            return copy;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            var (from, to) = (source.transform, g.transform);
            (map[source], map[from]) = (g, to);
            (to.localPosition, to.localRotation, to.localScale, to.parentTransform) = (from.localPosition, from.localRotation, from.localScale, parent);
            parent?.children.Add(to);
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in from) Clone(child.gameObject, to, map);
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && CopyValue(f.GetValue(from), map, out var value))
                        f.SetValue(to, value);
        }

        static bool CopyValue(object value, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            var t = value?.GetType();
            if (value == null || t.IsValueType || value is string) return true;
            if (value is Object o)
            {
                if (map.TryGetValue(o, out var mapped)) copy = mapped;
                return true;
            }
            if (value is IList list && (t.IsArray || t.IsGenericType))
            {
                var items = t.IsArray ? Array.CreateInstance(t.GetElementType(), list.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < list.Count; i++)
                {
                    CopyValue(list[i], map, out var item);
                    if (t.IsArray) items[i] = item; else items.Add(item);
                }
                copy = items;
                return true;
            }
            // A serializable class from an assembly other than UnityEngine.Object's gives false,
            // so the copy keeps its own default for that field, unlike Unity's Instantiate, which
            // copies such values.
            if (!t.IsDefined(typeof(SerializableAttribute)) || t.Assembly != typeof(Object).Assembly) return false;
            copy = Activator.CreateInstance(t);
            CopyFields(value, copy, map);
            return true;
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                g.transform.parentTransform?.children.Remove(g.transform);
                Kill(g);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                Drop(c);
            }
        }

        static void Kill(GameObject g)
        {
            foreach (Transform child in g.transform) Kill(child.gameObject);
            foreach (var c in g.components.ToList()) Drop(c);
            g.destroyed = true;
            objects.Remove(g);
        }

        static void Drop(Component c)
        {
            if (c is MonoBehaviour behaviour)
            {
                Disable(behaviour);
                if (behaviour.awoken) Call(behaviour, "OnDestroy");
            }
            c.destroyed = true;
        }

        /// <summary>Destroys the scene but what DontDestroyOnLoad keeps, then builds it again.</summary>
        internal static void Load(int index)
        {
            foreach (var g in objects.Where(g => g.live && !g.keep && g.transform.parent == null).ToList()) DestroyNow(g);
            sceneLoaded = true;
            Hold(scenes[index]);
        }

        internal static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            objects.Clear();
            pending.Clear();
            doomed.Clear();
            touching.Clear();
            scenes.Clear();
            (sceneLoaded, nextScene, Time.time) = (false, -1, 0);
        }
    }
}
