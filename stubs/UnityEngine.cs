// Stand-in for the Unity engine, which is not rebuilt here: only the members that src/ and the
// example call, with Unity's meaning where the scripts rely on it. The host builds objects, wires
// them and calls Engine.Step for each frame. Nothing is drawn: the GUI is a renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>The host's side: the objects of the loaded scene, and the frame step.</summary>
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        static List<Routine> routines = new List<Routine>();
        static double clock; // scaled seconds, kept in double so that 0.0001-scaled frames still add up
        static int frame;

        class Routine { public MonoBehaviour owner; public string name; public IEnumerator it; public double wake; public int frame; }

        /// <summary>Unloads the scene: its objects and their coroutines and invokes.</summary>
        public static void Clear()
        {
            objects.Clear();
            routines.Clear();
        }

        /// <summary>Plays one frame of the given length: Start where due, Update, coroutines, OnGUI.</summary>
        public static void Step(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
                        if (b.enabled) live.Add(b);
            foreach (MonoBehaviour b in live)
                if (!b.started) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in live) b.Call("Update");
            // Coroutines advance whatever their owner's state; Unity stops them when the owner's
            // object is deactivated.
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && r.frame < frame && clock >= r.wake - 1e-6) Advance(r);
            foreach (MonoBehaviour b in live) b.Call("OnGUI");
        }

        internal static void Run(MonoBehaviour owner, string name, IEnumerator it)
        {
            Routine r = new Routine { owner = owner, name = name, it = it };
            routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            if (!r.it.MoveNext()) { routines.Remove(r); return; }
            WaitForSeconds wait = r.it.Current as WaitForSeconds;
            r.wake = clock + (wait == null ? 0 : wait.seconds);
            r.frame = frame;
        }

        internal static void Stop(MonoBehaviour owner, string name)
        {
            routines.RemoveAll(r => r.owner == owner && r.name == name);
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Only null reads as false here; Unity also treats destroyed objects as false.
        /// </summary>
        public static implicit operator bool(Object o) { return o != null; }

        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (GameObject g in Engine.objects)
                if (g.activeInHierarchy && g.GetComponent<T>() != null) return g.GetComponent<T>();
            return null;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public bool CompareTag(string tag) { return this.tag == tag; }

        /// <summary>
        /// No OnEnable or OnDisable is called here, unlike Unity, which calls them on activation
        /// and deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (activeInHierarchy) Wake();
        }

        // Awake runs once, the first time the behaviour's object is active.
        void Wake()
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                if (!b.awake) { b.awake = true; b.Call("Awake"); }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) { b.awake = true; b.Call("Awake"); }
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            T[] all = GetComponents<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        /// <summary>
        /// Compares the whole name only; Unity's Find also takes a path with '/'.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.objects)
                if (g.activeInHierarchy && g.name == name) return g;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in Engine.objects)
                if (g.activeInHierarchy && g.tag == tag) return g;
            return null;
        }

        public void SendMessage(string methodName) { Send(methodName, new object[0]); }

        public void SendMessage(string methodName, object value) { Send(methodName, new object[] { value }); }

        void Send(string methodName, object[] args)
        {
            bool received = false;
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                if (b.Method(methodName, args.Length) != null) { b.Call(methodName, args); received = true; }
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>(gameObject.GetComponents<T>());
            foreach (Transform child in transform.children) found.AddRange(child.GetComponentsInChildren<T>());
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        internal MethodInfo Method(string name, int count)
        {
            foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (m.Name == name && m.GetParameters().Length == count) return m;
            return null;
        }

        // Calls a script's method by name at any access level; a fault in it is thrown as itself.
        internal object Call(string name, params object[] args)
        {
            MethodInfo m = Method(name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(this, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        public void StartCoroutine(string methodName) { Engine.Run(this, methodName, (IEnumerator)Call(methodName)); }

        public void StopCoroutine(string methodName) { Engine.Stop(this, methodName); }

        public void Invoke(string methodName, float time) { Engine.Run(this, null, Later(methodName, time)); }

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();
        Quaternion localRotation = Quaternion.identity;

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        /// <summary>
        /// Position is a plain world value, so moving a parent leaves its children in place, unlike
        /// Unity; a null parent throws here, where Unity unparents.
        /// </summary>
        public void SetParent(Transform p)
        {
            Quaternion keep = rotation;
            parent = p;
            p.children.Add(this);
            rotation = keep;
        }

        /// <summary>A direct child of that name, active or not; null when there is none.</summary>
        public Transform FindChild(string name)
        {
            foreach (Transform child in children)
                if (child.gameObject.name == name) return child;
            return null;
        }

        /// <summary>Turns the +z axis toward the target, y up; nothing for null.</summary>
        public void LookAt(Transform target)
        {
            if (target == null) return;
            Vector3 d = target.position - position;
            float yaw = (float)Math.Atan2(d.x, d.z), pitch = -(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
            rotation = Quaternion.Euler(pitch * 180 / (float)Math.PI, yaw * 180 / (float)Math.PI, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>Degrees about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(new Vector3(0, 0, 1), z);
        }

        static Quaternion Axis(Vector3 axis, float degrees)
        {
            double half = degrees * Math.PI / 360;
            Vector3 v = axis * (float)Math.Sin(half);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        public override string ToString() { return "(" + x.ToString("0.###") + ", " + y.ToString("0.###") + ", " + z.ToString("0.###") + ", " + w.ToString("0.###") + ")"; }
    }

    public struct Bounds
    {
        public Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public void Encapsulate(Bounds b)
        {
            Vector3 min = new Vector3(Math.Min(center.x - extents.x, b.center.x - b.extents.x), Math.Min(center.y - extents.y, b.center.y - b.extents.y), Math.Min(center.z - extents.z, b.center.z - b.extents.z));
            Vector3 max = new Vector3(Math.Max(center.x + extents.x, b.center.x + b.extents.x), Math.Max(center.y + extents.y, b.center.y + b.extents.y), Math.Max(center.z + extents.z, b.center.z + b.extents.z));
            center = (min + max) * 0.5f;
            extents = (max - min) * 0.5f;
        }
    }

    public static class Mathf
    {
        /// <summary>
        /// An empty list throws here; Unity returns 0.
        /// </summary>
        public static float Max(params float[] values) { float m = values[0]; foreach (float v in values) m = Math.Max(m, v); return m; }
        public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
    }

    /// <summary>
    /// The host sets bounds as the renderer's box with its object unrotated; read, it is the
    /// world box around that box as the object is now turned.
    /// </summary>
    public class Renderer : Component
    {
        Bounds local;

        public Bounds bounds
        {
            get
            {
                Quaternion q = transform.rotation;
                Vector3 e = local.extents, a = q * new Vector3(e.x, 0, 0), b = q * new Vector3(0, e.y, 0), c = q * new Vector3(0, 0, e.z);
                Vector3 size = new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y), Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z)) * 2;
                return new Bounds(transform.position + q * local.center, size);
            }
            set { local = value; }
        }
    }

    public class TrailRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public enum RigidbodyConstraints { None, FreezeAll }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public class Camera : Behaviour
    {
        public float farClipPlane;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class SplatPrototype
    {
        public Texture2D texture;
    }

    public class TerrainData : Object
    {
        public SplatPrototype[] splatPrototypes;
    }

    public class Terrain : Component
    {
        public TerrainData terrainData;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public struct Color
    {
        /// <summary>
        /// The values are dropped, so the colour and alpha set before drawing are not kept, unlike
        /// Unity's Color.
        /// </summary>
        public Color(float r, float g, float b, float a) { }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class GUI
    {
        public static Color color;
        public static void DrawTexture(Rect position, Texture2D image) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene last asked for, for the host to load; null when none.</summary>
        public static string loaded;

        /// <summary>
        /// Only records the name; the current scene keeps running until the host loads another,
        /// where Unity loads it by itself.
        /// </summary>
        public static void LoadScene(string sceneName) { loaded = sceneName; }
    }
}
