// Stand-in for the Unity engine's player loop, the host's part: the scene, frames (Start once, then Update),
// coroutines on the stand-in clock, prefabs kept out of the scene, and copies of object trees.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Shares the scene list, the routine list and a clock that only Step advances with the other
    /// stubs; nothing runs unless the host calls Step, and time is whatever deltaTime it passes,
    /// not real time as in Unity.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static double clock;

        class Routine
        {
            public Component owner;
            public IEnumerator body;
            public double until;
            public WWW request;
        }

        /// <summary>Empties the scene and sets the clock back, for a new run.</summary>
        public static void Reset()
        {
            scene.Clear();
            routines.Clear();
            clock = 0;
            Input.down.Clear();
            SceneManagement.SceneManager.LoadScene(null);
        }

        /// <summary>Takes an object tree out of the scene so it serves only as a prefab.</summary>
        public static GameObject Prefab(GameObject obj)
        {
            obj.Remove();
            return obj;
        }

        /// <summary>One frame: Start for components not yet started, Update for all, then the coroutines that are due.</summary>
        public static void Step(float deltaTime = 0.1f)
        {
            Time.deltaTime = deltaTime;
            clock += deltaTime;
            List<Routine> due = routines.ToList();
            // Only Start and Update are called; unlike Unity, Awake, OnEnable, OnDisable,
            // LateUpdate, FixedUpdate and OnDestroy never run.
            List<Component> live = scene.ToList().SelectMany(g => g.components).Where(Live).ToList();
            foreach (Component component in live.Where(c => !c.started))
            {
                component.started = true;
                if (Live(component)) Call(component, "Start");
            }
            foreach (Component component in live)
                if (Live(component)) Call(component, "Update");
            foreach (Routine routine in due)
            {
                if (!Live(routine.owner)) routines.Remove(routine);
                else if (clock + 1e-4 >= routine.until)
                {
                    routine.request?.Wait();
                    if (!Advance(routine)) routines.Remove(routine);
                }
            }
            Input.down.Clear();
        }

        static bool Live(Component component) => component.gameObject.inScene && component.gameObject.activeInHierarchy;

        static void Call(Component component, string methodName)
        {
            try
            {
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(component, null);
            }
            catch (Exception e)
            {
                Debug.Log(e.GetBaseException());
            }
        }

        internal static void Run(Component owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Advance(routine)) routines.Add(routine);
        }

        static bool Advance(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.Log(e.GetBaseException());
                return false;
            }
            object yielded = routine.body.Current;
            routine.until = yielded is WaitForSeconds wait ? clock + wait.seconds : 0;
            routine.request = yielded as WWW;
            return true;
        }

        /// <summary>Copies an object tree; references inside the tree point into the copy.</summary>
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyTree(original, map);
            copy.transform.localPosition = original.transform.position;
            copy.transform.localRotation = original.transform.rotation;
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            return copy;
        }

        /// <summary>Copies the serialized fields (public or [SerializeField]) of a component's own type and its bases below Component.</summary>
        static void CopyFields(Component from, object to, Dictionary<object, object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        field.SetValue(to, Remap(field.GetValue(from), map));
        }

        static GameObject CopyTree(GameObject from, Dictionary<object, object> map)
        {
            GameObject to = new GameObject(from.name) { tag = from.tag };
            to.SetActive(from.activeSelf);
            map[from] = to;
            map[from.transform] = to.transform;
            foreach (Component component in from.components)
            {
                Component made = (Component)Activator.CreateInstance(component.GetType());
                made.gameObject = to;
                to.components.Add(made);
                map[component] = made;
            }
            foreach (Transform child in from.transform.children)
            {
                Transform copied = CopyTree(child.gameObject, map).transform;
                copied.SetParent(to.transform);
                copied.localPosition = child.localPosition;
                copied.localRotation = child.localRotation;
            }
            return to;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out object copy)) return copy;
            // Any other value outside the tree, such as a List or a [Serializable] class instance,
            // is shared with the original, whereas Unity's Instantiate gives the copy its own
            // serialized lists and such objects.
            if (!(value is Array array)) return value;
            Array copied = (Array)array.Clone();
            for (int i = 0; i < copied.Length; i++) copied.SetValue(Remap(array.GetValue(i), map), i);
            return copied;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>The host presses a key for the next frame.</summary>
        public static void Press(KeyCode key) => down.Add(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    /// <summary>
    /// Only two keys exist, unlike Unity's full KeyCode set.
    /// </summary>
    public enum KeyCode { Space, E }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
