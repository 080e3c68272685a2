// Stand-in for the Unity engine, which can't run here: GameObjects and components, the lifecycle
// calls, time, scene loads, PlayerPrefs and the plain parts that src/ uses. Nothing is drawn, no
// physics runs and no sound plays; the host (example/) builds the scenes, runs frames and sends
// button clicks and contacts with SendMessage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        /// <summary>
        /// Only null counts as false in this stub; Unity's operator also gives false for an object
        /// that has been destroyed.
        /// </summary>
        public static implicit operator bool(Object o) { return o != null; }
        // Like Unity's, it sees only objects active in the hierarchy.
        public static T[] FindObjectsOfType<T>()
        {
            return SceneManager.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value)
        {
            active = value;
            SceneManager.Refresh(this);
        }
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            SceneManager.Refresh(this);
            return component;
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public IEnumerable<Component> GetComponents() { return components; }
        /// <summary>
        /// Matches the whole name only; Unity's Find also takes a name with slashes as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return SceneManager.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
        public static GameObject FindWithTag(string tag) { return SceneManager.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
        // Calls the method on every enabled MonoBehaviour of this object that has it.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            int receivers = components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList().Count(b => SceneManager.Call(b, methodName, value));
            if (receivers == 0 && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string tag) { return gameObject.tag == tag; }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; SceneManager.Refresh(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        public void Invoke(string methodName, float time)
        {
            SceneManager.invokes.Add(Tuple.Create(this, methodName, Time.time + time));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 forward = Vector3.forward;
        public Transform parent;
        /// <summary>
        /// Only forward changes here; Unity's LookAt turns the whole rotation.
        /// </summary>
        public void LookAt(Transform target) { forward = (target.position - position).normalized; }
        public void Translate(Vector3 translation)
        {
            // Unlike Unity's local-space Translate, x moves along a right axis made from forward's
            // x and z, and y always goes straight up. With forward (0, 0, 1), translation (2, 5,
            // 3) moves by (2, 5, 3); with forward (1, 0, 0), it moves by (3, 5, -2).
            position = position + forward * translation.z + new Vector3(forward.z, 0, -forward.x) * translation.x + new Vector3(0, translation.y, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public Vector3 normalized
        {
            get
            {
                float length = (float)Math.Sqrt(x * x + y * y + z * z);
                return length == 0 ? this : this * (1 / length);
            }
        }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() { return string.Format("({0:0.00}, {1:0.00})", x, y); }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
    }

    public static class Time
    {
        // deltaTime is the frame's time times timeScale; time adds up the scaled time.
        public static float timeScale = 1f, deltaTime, time;
    }

    public static class Input
    {
        // The device's tilt, set by the host.
        public static Vector3 acceleration;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static event Action quitting;
        public static int loadedLevel { get { return SceneManager.loadedIndex; } }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
        // No browser here: the address is printed.
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            if (quitting != null) quitting();
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;
        // The host names the file that keeps the values between runs, or null to keep them in
        // memory only; the values start as the file holds them.
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path != null && File.Exists(path))
                foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split('=')))
                    values[pair[0]] = int.Parse(pair[1]);
        }
        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }
        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Every SetInt rewrites the whole file at once, while Unity holds changes until
            // PlayerPrefs.Save or a normal quit.
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject camera = GameObject.FindWithTag("MainCamera");
                return camera ? camera.GetComponent<Camera>() : null;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        // No sound device: the last clip played is kept.
        public AudioClip played;
        public void PlayOneShot(AudioClip clip) { played = clip; }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class Animation : Behaviour
    {
        public string clip;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Play(string animation) { clip = animation; isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(string animation) { if (clip == animation) isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class CharacterController : Collider { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class ParticleSystem : Component
    {
        public float emissionRate;
    }

    public class Renderer : Component
    {
        /// <summary>
        /// Each Renderer has one Material, handed out as it is; Unity's material getter gives the
        /// renderer its own copy of a shared material on first use.
        /// </summary>
        public Material material = new Material();
    }

    public class Material
    {
        public string textureName;
        public Vector2 textureOffset;
        public void SetTextureOffset(string name, Vector2 value) { textureName = name; textureOffset = value; }
        public override string ToString() { return textureName + " " + textureOffset; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.Advertisements { }

namespace UnityEngine.SceneManagement
{
    // Scene loads, with the host's side: a builder for each scene, the loaded scene's objects and
    // the frame loop.
    public static class SceneManager
    {
        public static Action[] builders;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        internal static int loadedIndex = -1;
        static int pending = -1;
        static bool built;
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        // Like Unity's, the load happens at the end of the current frame.
        public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }

        // One frame of the given length: Start for behaviours that have not started, Update,
        // the Invokes that are due, then a pending scene load.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour b in all)
                if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in all)
                if (b.live && b.started) Call(b, "Update");
            foreach (var due in invokes.Where(i => i.Item3 <= Time.time).ToList())
            {
                invokes.Remove(due);
                Call(due.Item1, due.Item2);
            }
            EndFrame();
        }

        // The end of a frame: a pending load drops the old scene, builds the new one and wakes it.
        public static void EndFrame()
        {
            if (pending < 0) return;
            // The old scene's behaviours get only OnDisable; Unity would also call OnDestroy as it
            // unloads them.
            foreach (MonoBehaviour b in Behaviours().Where(b => b.live))
            {
                b.live = false;
                Call(b, "OnDisable");
            }
            objects.Clear();
            invokes.Clear();
            built = false;
            loadedIndex = pending;
            pending = -1;
            builders[loadedIndex]();
            built = true;
            Refresh();
        }

        // Awake and OnEnable for what has become active, OnDisable for what has stopped being: in
        // the whole scene, or below the object that changed.
        internal static void Refresh(GameObject changed = null)
        {
            if (!built) return;
            foreach (MonoBehaviour b in Behaviours().Where(b => changed == null || Below(b.transform, changed.transform)))
            {
                if (b.gameObject.activeInHierarchy && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                bool live = b.gameObject.activeInHierarchy && b.enabled;
                if (live != b.live)
                {
                    b.live = live;
                    Call(b, live ? "OnEnable" : "OnDisable");
                }
            }
        }

        static bool Below(Transform t, Transform root) { return t == root || t.parent != null && Below(t.parent, root); }

        static List<MonoBehaviour> Behaviours() { return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList(); }

        // Calls a method by name, private ones too, as Unity does; an exception is printed and the
        // frame goes on.
        internal static bool Call(MonoBehaviour target, string method, object value = null)
        {
            var key = Tuple.Create(target.GetType(), method);
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
                methods[key] = m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
            if (m == null) return false;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (Exception e)
            {
                Exception error = e.InnerException ?? e;
                Debug.Log(error.GetType().Name + ": " + error.Message);
            }
            return true;
        }
    }
}
