// a plain stand-in for the unity engine: the members the game's scripts call,
// and the few a host needs to build a scene, run a frame and load a scene
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        // a destroyed object reads as false
        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null) && !exists.destroyed;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Unlike Unity, whose AddComponent runs the new component's Awake at once on an active
        /// object, this stub only attaches it; Awake waits for Engine.Load.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Sets only the flag, where Unity would also call OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // unity calls Awake, Start and Update by name, private or not
        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        }
    }

    // the host's side: the scenes of the build, the loaded scene's objects and the frame
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string nextScene;
        internal static string[] buttons = new string[0];

        // destroys every object of the scene before, builds the new one and wakes it
        public static void Load(string name)
        {
            foreach (GameObject gameObject in objects)
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(component => component.destroyed = true);
            }
            objects.Clear();
            nextScene = null;
            scene = name;
            scenes[name]();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                behaviour.Call("Awake");
            }
        }

        // new components start, every component updates, then a scene asked for loads
        public static void Frame(float deltaTime, params string[] buttonsDown)
        {
            Time.deltaTime = deltaTime;
            buttons = buttonsDown;
            foreach (MonoBehaviour behaviour in Behaviours().Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                behaviour.Call("Update");
            }
            if (nextScene != null)
            {
                Load(nextScene);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(gameObject => gameObject.activeSelf).SelectMany(gameObject => gameObject.components).OfType<MonoBehaviour>().ToList();
        }
    }

    public static class Time
    {
        /// <summary>
        /// A writable field here; in Unity it is a read-only property the engine sets each frame.
        /// </summary>
        public static float deltaTime;
    }

    public static class Input
    {
        // true only in the frame in which the button went down
        public static bool GetButtonDown(string buttonName)
        {
            // A name not set up as a button gives false here, where Unity throws an
            // ArgumentException.
            return Array.IndexOf(Engine.buttons, buttonName) >= 0;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting and returns, where Unity's player also shuts down after it.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Mathf
    {
        public static int Max(int a, int b)
        {
            return Math.Max(a, b);
        }

        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Floor(float f)
        {
            return MathF.Floor(f);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // leaves out the upper bound
        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }

        // keeps both bounds
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * random.Next(0x1000001) / 0x1000000;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator -(Vector3 a)
        {
            return new Vector3(-a.x, -a.y, -a.z);
        }

        // t is clamped to 0..1
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
