// Stand-in for the Unity engine (UnityEngine): only the members this project calls, with a frame
// loop (Loop.RunFrame) that drives MonoBehaviour life cycle methods and coroutines as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Destroys at once in this stub, unlike Unity, which waits until the end of the current
        /// frame.
        /// </summary>
        public static void Destroy(Object obj) { DestroyImmediate(obj); }

        public static void DestroyImmediate(Object obj)
        {
            var go = obj as GameObject;
            // A component passed here stays in place in this stub, unlike Unity, which removes it.
            if (go == null) return;
            go.SetActive(false);
            go.transform.parent = null;
            Loop.Behaviours.RemoveAll(b => b.gameObject == go);
        }

        /// <summary>
        /// Only null gives false in this stub, unlike Unity, where a destroyed object also tests
        /// false.
        /// </summary>
        public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null); }

        /// <summary>Every live behaviour of the type (Unity's FindObjectsOfType, inactive ones included).</summary>
        public static T[] FindAll<T>() where T : MonoBehaviour { return Loop.Behaviours.OfType<T>().ToArray(); }
    }

    public class GameObject : Object
    {
        static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        bool active = true;
        public bool isPlaceholder;
        public Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            all.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Only behaviours on this object are told here, unlike Unity, which also sends
            // OnEnable and OnDisable to those on its children.
            foreach (var b in Loop.Behaviours.ToArray())
                if (b.gameObject == this) b.ActiveChanged();
        }

        public static GameObject Find(string name)
        {
            return all.Find(g => g.name == name && g.activeInHierarchy);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var mb = c as MonoBehaviour;
            if (mb != null) Loop.Add(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            var c = components.Find(type.IsInstanceOfType);
            // On a placeholder a missing component is created in this stub, unlike Unity, which
            // returns null.
            if (c == null && isPlaceholder) c = AddComponent(type);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T GetComponentInChildren<T>()
        {
            var c = components.Find(x => x is T);
            if (c != null) return (T)(object)c;
            for (int i = 0; i < transform.childCount; ++i)
            {
                var found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            if (!isPlaceholder) return default(T);
            var blank = new GameObject(typeof(T).Name) { isPlaceholder = true };
            blank.transform.parent = transform;
            return blank.GetComponent<T>();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform mParent;
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return mParent; }
            set
            {
                // The local position is kept when reparenting here, unlike Unity's parent setter,
                // which keeps the world position.
                if (mParent != null) mParent.children.Remove(this);
                mParent = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, unlike Unity, which applies them.
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void DetachChildren()
        {
            foreach (var c in children.ToArray()) c.parent = null;
        }

        public void Rotate(Vector3 eulerAngles) { localEulerAngles += eulerAngles; }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;
        public bool enabled
        {
            get { return mEnabled; }
            set { if (mEnabled != value) { mEnabled = value; ActiveChanged(); } }
        }
        public bool isActiveAndEnabled { get { return mEnabled && gameObject.activeInHierarchy; } }
        internal virtual void ActiveChanged() { }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, wasEnabled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The routine first runs at the next RunFrame in this stub, unlike Unity, which runs
            // it up to its first yield inside StartCoroutine.
            var co = new Coroutine();
            co.stack.Push(routine);
            coroutines.Add(co);
            return co;
        }

        public void StopAllCoroutines() { coroutines.Clear(); }

        internal void Call(string method)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) m.Invoke(this, null);
        }

        internal override void ActiveChanged()
        {
            if (!isActiveAndEnabled && wasEnabled) { wasEnabled = false; Call("OnDisable"); }
            else if (isActiveAndEnabled && awoken && !wasEnabled) { wasEnabled = true; Call("OnEnable"); }
        }
    }

    /// <summary>The engine's player loop: each RunFrame call is one frame.</summary>
    public static class Loop
    {
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        static readonly object queueLock = new object();
        static readonly List<Action> queued = new List<Action>();

        internal static void Add(MonoBehaviour b)
        {
            Behaviours.Add(b);
            Placeholders.Fill(b);
            if (!b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            b.Call("Awake");
            b.ActiveChanged();
        }

        /// <summary>Runs an action on the frame loop's thread at the next frame (thread-safe).</summary>
        public static void Post(Action action)
        {
            lock (queueLock) queued.Add(action);
        }

        public static void RunFrame()
        {
            Action[] actions;
            lock (queueLock) { actions = queued.ToArray(); queued.Clear(); }
            foreach (var a in actions) a();
            var list = Behaviours.ToArray();
            foreach (var b in list)
            {
                if (!b.gameObject.activeInHierarchy) continue;
                if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
                b.ActiveChanged();
            }
            foreach (var b in list)
                if (b.isActiveAndEnabled && !b.started) { b.started = true; b.Call("Start"); }
            foreach (var b in list) if (b.isActiveAndEnabled && b.started) b.Call("Update");
            foreach (var b in list) if (b.isActiveAndEnabled && b.started) b.Call("LateUpdate");
            // Coroutines step after LateUpdate in this stub, unlike Unity, which resumes those
            // yielding null before LateUpdate.
            foreach (var b in list)
            {
                // Coroutines of an inactive object are kept and resume once it is active again,
                // unlike Unity, which stops them on deactivation.
                if (!b.gameObject.activeInHierarchy) continue;
                foreach (var co in b.coroutines.ToArray()) Step(b, co);
            }
            Time.time += Time.deltaTime;
        }

        static void Step(MonoBehaviour owner, Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                if (!top.MoveNext()) { co.stack.Pop(); continue; }
                var nested = top.Current as IEnumerator;
                if (nested == null) return;
                co.stack.Push(nested);
            }
            owner.coroutines.Remove(co);
        }
    }

    /// <summary>Missing prefab art: public GameObject/Component fields left null get a blank object named after the field.</summary>
    static class Placeholders
    {
        internal static void Fill(MonoBehaviour b)
        {
            foreach (var f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(b) != null) continue;
                if (f.FieldType == typeof(GameObject))
                {
                    var go = new GameObject(f.Name) { isPlaceholder = true };
                    go.transform.parent = b.transform;
                    f.SetValue(b, go);
                }
                else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
                {
                    var go = new GameObject(f.Name) { isPlaceholder = true };
                    go.transform.parent = b.transform;
                    f.SetValue(b, go.GetComponent(f.FieldType));
                }
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
        public static bool operator !=(Rect a, Rect b) { return !(a == b); }
        public override bool Equals(object o) { return o is Rect && this == (Rect)o; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode(); }
        public override string ToString() { return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")"; }
    }

    /// <summary>An orthographic camera with the centre of its view at its position; pixels per unit is the setting below.</summary>
    public class Camera : Behaviour
    {
        public static float pixelsPerUnit = 1f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 1f;
        static Camera mMain;

        public static Camera main
        {
            get
            {
                // A camera is created when none exists in this stub, unlike Unity, which returns
                // null without an enabled camera tagged MainCamera.
                if (mMain == null) mMain = new GameObject("Main Camera").AddComponent<Camera>();
                return mMain;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            // Camera rotation, rect and orthographicSize are ignored here, unlike Unity, which
            // uses them.
            return new Vector3(Screen.width / 2f + (p.x - c.x) * pixelsPerUnit, Screen.height / 2f + (p.y - c.y) * pixelsPerUnit, p.z - c.z);
        }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed in this stub, unlike Unity, where each frame's time is measured.
        /// </summary>
        public static float deltaTime = 1f / 30f;
        public static float time;
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        /// <summary>Max excluded.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Application
    {
        public static bool isQuitting;
        public static event Action quitting;
        public static void Quit()
        {
            // The process keeps running in this stub, unlike Unity, which quits the application.
            isQuitting = true;
            if (quitting != null) quitting();
        }
    }

    /// <summary>Keys and values kept in the file prefs.txt in the folder named by the setting GAME_SETTINGS_DIR (default ./settings).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath
        {
            get { return Path.Combine(Environment.GetEnvironmentVariable("GAME_SETTINGS_DIR") ?? "settings", "prefs.txt"); }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            // The file is written on every set in this stub, unlike Unity, which writes on
            // PlayerPrefs.Save or at quit.
            Values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            var lines = new List<string>();
            foreach (var kv in Values) lines.Add(kv.Key + "\t" + Uri.EscapeDataString(kv.Value));
            File.WriteAllLines(FilePath, lines);
        }

        /// <summary>Forgets the values read, so the next call reads the file again.</summary>
        public static void Reload() { values = null; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour { }
}

// Named by a using in DranetixLoginUtils; none of its types are called.
namespace UnityEngine.Networking
{
}
