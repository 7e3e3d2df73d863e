// Stand-in for the Unity engine: only the parts that the game scripts, the example and the tests
// call, with the engine's frame loop, which the example runs one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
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

        public static Vector3 operator *(Vector3 v, float f)
        {
            return new Vector3(v.x * f, v.y * f, v.z * f);
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        // Two boxes meet when, on every axis, their centres lie no farther apart than half their
        // sizes added.
        public bool Intersects(Bounds other)
        {
            return Math.Abs(center.x - other.center.x) * 2 <= size.x + other.size.x
                && Math.Abs(center.y - other.center.y) * 2 <= size.y + other.size.y
                && Math.Abs(center.z - other.center.z) * 2 <= size.z + other.size.z;
        }
    }

    public class GameObject
    {
        public string name;
        public Transform transform;
        bool active = true;
        List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public bool activeSelf { get { return active; } }

        public void SetActive(bool value)
        {
            // This stub only stores the flag. Unity also sends OnDisable or OnEnable to the
            // object's behaviours and stops their coroutines when the object is deactivated. Here
            // Step merely skips them, and their timers keep running.
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T)
                    return (T)c;
            return null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
        }

        // A RectTransform takes the place of the plain Transform, as on a UI object.
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            if (c is Transform)
            {
                components.Remove(transform);
                transform = c as Transform;
            }
            components.Add(c);
            Engine.Added(c);
            return c;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool started;

        public bool enabled
        {
            get { return on; }
            set
            {
                bool was = on;
                on = value;
                // Only a change from on to off sends a message here; Unity also calls OnEnable
                // when a disabled behaviour is turned back on, which this stub never does.
                if (was && !value)
                    Engine.Send(this, "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Later(this, methodName, null, time);
        }
    }

    public class Renderer : Component
    {
        public Material[] materials;
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Texture
    {
        public string name;
    }

    public class Animator : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Kept in memory for the run of the program.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static bool HasKey(string key)
        {
            return ints.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int value;
            ints.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static string loadedLevelName { get { return Engine.scenes[loadedLevel]; } }

        public static void LoadLevel(int index)
        {
            Engine.Load(index);
        }

        public static void LoadLevel(string name)
        {
            Engine.Load(Engine.scenes.IndexOf(name));
        }
    }

    /// <summary>
    /// The part of the engine that Unity keeps to itself: the scenes in build order, the behaviours,
    /// coroutines and invokes of the loaded scene, and the frame that runs them.
    /// </summary>
    public static class Engine
    {
        internal static List<string> scenes = new List<string>();
        static List<Action> builders = new List<Action>();
        static List<Behaviour> behaviours = new List<Behaviour>();
        static List<Timer> timers = new List<Timer>();
        static double now;
        static bool inFrame;
        static int pending = -1;

        class Timer
        {
            public Behaviour owner;
            public string method;
            public IEnumerator routine;
            public double due;
        }

        public static void AddScene(string name, Action build)
        {
            scenes.Add(name);
            builders.Add(build);
        }

        internal static void Load(int index)
        {
            if (inFrame)
            {
                pending = index;
                return;
            }
            // The old scene's behaviours are dropped without a message, whereas Unity sends
            // OnDisable and OnDestroy to the objects it unloads.
            behaviours.Clear();
            timers.Clear();
            Application.loadedLevel = index;
            builders[index]();
        }

        internal static void Added(Component c)
        {
            if (c is Behaviour)
                behaviours.Add((Behaviour)c);
            Send(c, "Awake");
        }

        internal static void Send(object target, string method)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(target, null);
        }

        // Runs a coroutine up to its next yield, and has it go on once its WaitForSeconds has passed.
        internal static void Resume(Behaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                // A yield of null, or of anything else but WaitForSeconds, waits zero seconds.
                // Because now has already advanced, a coroutine started during Update then resumes
                // in the timer pass of that same frame, where Unity would resume it in the next
                // frame.
                Later(owner, null, routine, wait == null ? 0 : wait.seconds);
            }
        }

        internal static void Later(Behaviour owner, string method, IEnumerator routine, float seconds)
        {
            timers.Add(new Timer { owner = owner, method = method, routine = routine, due = now + seconds });
        }

        /// <summary>
        /// One frame of the given seconds: Start where it is due, Update, then the coroutines and
        /// invokes whose scaled time has passed; a scene load asked for in the frame comes last.
        /// </summary>
        public static void Frame(float seconds)
        {
            inFrame = true;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            foreach (Behaviour b in behaviours.ToArray())
                Step(b, false);
            foreach (Behaviour b in behaviours.ToArray())
                Step(b, true);
            foreach (Timer t in timers.ToArray())
            {
                // The small margin keeps float frame times from missing a due time by a rounding.
                if (t.due > now + 0.0001)
                    continue;
                timers.Remove(t);
                if (t.routine != null)
                    Resume(t.owner, t.routine);
                else
                    Send(t.owner, t.method);
            }
            inFrame = false;
            if (pending >= 0)
            {
                int index = pending;
                pending = -1;
                Load(index);
            }
        }

        static void Step(Behaviour b, bool update)
        {
            if (!b.enabled || !b.gameObject.activeSelf)
                return;
            if (!b.started)
            {
                b.started = true;
                Send(b, "Start");
            }
            if (update)
                Send(b, "Update");
        }
    }
}
