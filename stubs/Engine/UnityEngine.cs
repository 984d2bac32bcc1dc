// Stand-in for the Unity engine (UnityEngine), which cannot be had here: the objects, components and
// services that the game's scripts call, with nothing drawn and no audio device. Panels load from
// the plain text files in Resources/. The host's part (frames, input) is in Host.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object counts as false.
        public static implicit operator bool(Object obj)
        {
            return obj is object && !obj.destroyed;
        }

        // Copies the whole tree with its components and active states; the copy is in the scene.
        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            if (go != null)
                return go.Clone();
            Component component = (Component)original;
            GameObject copy = component.gameObject.Clone();
            return copy.components[component.gameObject.components.IndexOf(component)];
        }

        /// <summary>
        /// Destruction takes effect at once here, unlike Unity, which destroys the object only
        /// after the current frame's update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj)
                obj.OnDestroyed();
        }

        internal virtual void OnDestroyed()
        {
            destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        readonly bool inScene;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true)
        {
        }

        // Resources makes prefabs with inScene false: they are not played until instantiated.
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = new Transform();
            Attach(transform);
            if (inScene)
                scene.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only sets the flag, unlike Unity, which also sends OnEnable or OnDisable to the object's
        /// enabled behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return default(T);
        }

        /// <summary>
        /// No Awake or OnEnable is sent here, unlike Unity, which calls Awake on a new behaviour at
        /// once when its object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Clone()
        {
            // The copy keeps the original's name, unlike Unity's Instantiate, which appends
            // (Clone) to it.
            GameObject copy = new GameObject(name);
            copy.activeSelf = activeSelf;
            copy.tag = tag;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => !(c is Transform)))
                copy.Attach(component.Copy());
            foreach (Transform child in transform.children)
                child.gameObject.Clone().transform.parent = copy.transform;
            return copy;
        }

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            transform.parent = null;
            scene.Remove(this);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.OnDestroyed();
            foreach (Component component in components)
                component.destroyed = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = null;
            return copy;
        }

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            gameObject.components.Remove(this);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null)
                    _parent.children.Remove(this);
                // Local position, rotation and scale stay as they were, unlike Unity, whose parent
                // setter keeps the world pose and recomputes the local values.
                _parent = value;
                if (_parent != null)
                    _parent.children.Add(this);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Follows a path of child names separated by '/'; inactive children are found too.
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.FirstOrDefault(child => child.name == part);
                if (found == null)
                    return null;
            }
            return found;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }
    }

    public class BoxCollider : Component
    {
        public bool isTrigger;
    }

    public struct Vector2
    {
        public float x;
        public float y;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Holds the three angles as given, unlike Unity, which stores four components and reads
        /// angles back normalised to 0 up to 360: Euler(0, 0, -90) reads back z -90 here and 270 in
        /// Unity.
        /// </summary>
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    public static class Time
    {
        // Set by the host for each frame.
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        // The upper bound is excluded, as in Unity's int overload.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Application
    {
        // Settable here so that a run can keep its save elsewhere.
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LightPuzzle");
    }

    public class TextAsset : Object
    {
        public string text;
    }

    // No samples are decoded, so a clip has no length.
    public class AudioClip : Object
    {
        public float length;
    }

    // No device: a source records each clip it starts. A one-shot clip has no length and ends at
    // once; a looped one plays until it is stopped.
    public class AudioSource : Behaviour
    {
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        bool playing;

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || clip.length > 0); }
        }

        public void Play()
        {
            playing = true;
            if (clip != null)
                played.Add(clip.name);
        }

        public void Stop()
        {
            playing = false;
        }
    }

    // Loads from the Resources folder beside the program: a panel (GameObject) from NAME.prefab, a
    // TextAsset from NAME.txt, an AudioClip from NAME.wav. Missing files give null.
    public static class Resources
    {
        static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(folder, path);
            if (typeof(T) == typeof(GameObject) && File.Exists(file + ".prefab"))
                return LoadPanel(path, File.ReadAllLines(file + ".prefab")) as T;
            if (typeof(T) == typeof(TextAsset) && File.Exists(file + ".txt"))
                return new TextAsset { name = path, text = File.ReadAllText(file + ".txt") } as T;
            if (typeof(T) == typeof(AudioClip) && File.Exists(file + ".wav"))
                return new AudioClip { name = path } as T;
            return null;
        }

        // A panel file holds one node a line: its path under the panel, the names of its
        // components, and "hidden" when it starts inactive. Missing parents are made on the way.
        static GameObject LoadPanel(string name, string[] lines)
        {
            GameObject root = new GameObject(name, false);
            foreach (string line in lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Transform node = root.transform;
                foreach (string part in words[0].Split('/'))
                {
                    Transform child = node.Find(part);
                    if (child == null)
                    {
                        child = new GameObject(part, false).transform;
                        child.parent = node;
                    }
                    node = child;
                }
                foreach (string word in words.Skip(1))
                {
                    if (word == "hidden")
                        node.gameObject.SetActive(false);
                    else
                        node.gameObject.Attach((Component)Activator.CreateInstance(
                            typeof(Resources).Assembly.GetType(word) ?? typeof(Resources).Assembly.GetType("UnityEngine." + word)));
                }
            }
            return root;
        }
    }
}
