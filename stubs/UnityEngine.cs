// Stand-in for the Unity engine, which is not rebuilt here: objects and components, Destroy with
// Unity's null semantics, Instantiate, and the frame loop (Awake, Start, Update, coroutines), only as
// far as the game's scripts and the example host call them. Engine (at the end) is the host's side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        // A destroyed object compares equal to null and converts to false, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.Kill(); else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        /// <summary>
        /// Copies a GameObject with its components' field values and its children, then wakes the
        /// copy's behaviours.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = (original as GameObject).Copy();
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            foreach (MonoBehaviour behaviour in copy.GetComponentsInChildren<MonoBehaviour>().ToList())
                Engine.Call(behaviour, "Awake");
            return copy as T;
        }

        /// <summary>
        /// The live, active GameObjects and components of type T, in the order they were made.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour) Engine.Call(behaviour, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        internal IEnumerable<T> GetComponentsInChildren<T>() =>
            components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>()));

        internal void Kill()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(t => t.gameObject.Kill());
            Engine.objects.Remove(this);
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { active = active };
            copy.components = components.Select(c => c.CopyTo(copy)).ToList();
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.parent = null;
            copy.transform.children = new List<Transform>();
            foreach (Transform child in transform.children) child.gameObject.Copy().transform.SetParent(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent)
        {
            parent = newParent;
            newParent.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Runs the routine to its first yield at once; the frame loop resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// The host's side of the engine: scenes it registers, frames of 1/60 s of game time, and taps.
    /// </summary>
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
            public bool done;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Action> nextFrame = new List<Action>();
        static List<Routine> routines = new List<Routine>();
        static long frame;

        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        public static double time => frame / 60.0;

        /// <summary>
        /// Takes a GameObject out of the scene, as a prefab asset that Instantiate copies.
        /// </summary>
        public static GameObject Asset(GameObject prefab)
        {
            foreach (Transform t in prefab.GetComponentsInChildren<Transform>()) objects.Remove(t.gameObject);
            return prefab;
        }

        /// <summary>
        /// Destroys every object, kept ones too, and every routine: a new start of the program.
        /// </summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            routines.Clear();
            nextFrame.Clear();
        }

        internal static void Load(string name)
        {
            objects.Where(g => g.transform.parent == null && !g.kept).ToList().ForEach(Object.Destroy);
            sceneName = name;
            scenes[name]();
        }

        /// <summary>
        /// A finger pressing the screen at this pixel; the next frame sees it.
        /// </summary>
        public static void Tap(Vector3 pixel)
        {
            Input.mousePosition = pixel;
            Input.pressed = true;
        }

        public static void Run(double seconds)
        {
            for (long end = frame + (long)Math.Round(seconds * 60); frame < end;) Step();
        }

        public static void Step()
        {
            frame++;
            Input.down = Input.pressed;
            Input.pressed = false;
            List<Action> actions = nextFrame.ToList();
            nextFrame.Clear();
            actions.ForEach(a => a());
            List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
                if (Live(b)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in behaviours)
                if (Live(b)) Call(b, "Update");
            foreach (Routine r in routines.ToList())
                if (!r.done && r.owner != null && time >= r.resumeAt - 1e-9) Resume(r);
            routines.RemoveAll(r => r.done || r.owner == null);
            Input.down = false;
        }

        static bool Live(MonoBehaviour b) => b != null && b.gameObject.activeInHierarchy;

        internal static void Start(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            if (!r.steps.MoveNext()) { r.done = true; return; }
            r.resumeAt = time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 1e-6);
        }

        // The engine finds Awake, Start and Update by name, whatever their access.
        internal static void Call(MonoBehaviour b, string method) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
