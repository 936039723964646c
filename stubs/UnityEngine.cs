// Stand-in for the Unity engine, not Unity: only the members the scripts call, and Engine, which loads the scenes that the start registers and steps frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies a prefab, with its children and scripts, into the loaded scene. References between
        /// the copied parts point at the copies, as in Unity, and then the copies get Awake.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<object, object>();
            var copy = Engine.Copy((GameObject)original, copies);
            foreach (var part in copies.Values.OfType<Component>())
            {
                foreach (var field in part.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object mapped;
                    if (field.GetValue(part) is object value && copies.TryGetValue(value, out mapped))
                    {
                        field.SetValue(part, mapped);
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var made in copies.Values.OfType<GameObject>())
            {
                Engine.Awake(made);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        public readonly List<Component> components = new List<Component>();

        // A new object joins the loaded scene, as in Unity.
        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            owner.components.Add(copy);
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Collider : Component
    {
    }

    public class Transform
    {
        public GameObject gameObject;
        public Vector3 position;
        public Quaternion rotation;
        public readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public void Rotate(Vector3 eulers)
        {
            var turned = rotation.eulerAngles + eulers;
            rotation.eulerAngles = new Vector3(Wrap(turned.x), Wrap(turned.y), Wrap(turned.z));
        }

        static float Wrap(float angle)
        {
            return (angle % 360 + 360) % 360;
        }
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

        public static Vector3 down { get { return new Vector3(0, -1, 0); } }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({x}, {y}, {z})");
        }
    }

    // Keeps Euler angles and adds turns to them, which holds for the one-axis turns the scripts make.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    // Ints kept in memory for the run; a missing key reads 0.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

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
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static string loadedLevelName { get; internal set; }

        // Takes effect after the current frame, when Engine.Flush runs.
        public static void LoadLevel(int index)
        {
            Engine.pending = index;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    /// <summary>
    /// The stand-in's own part, in place of Unity's build settings and player loop: the scenes by
    /// build index, the loaded scene's objects, the pending Invokes, and frames of a fixed step.
    /// </summary>
    public static class Engine
    {
        // 1/64 s is exact in a float, so a countdown of whole seconds ends on a frame.
        public const float step = 1f / 64;
        public static List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static int pending = -1;
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Timer> timers = new List<Timer>();

        class Timer
        {
            public MonoBehaviour script;
            public string method;
            public float time;
        }

        public static void Register(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>
        /// Applies a pending LoadLevel: the scene's objects and Invokes go, the new scene is built,
        /// its scripts get Awake, and its first frame runs.
        /// </summary>
        public static void Flush()
        {
            if (pending < 0) return;
            var scene = scenes[pending];
            Application.loadedLevel = pending;
            Application.loadedLevelName = scene.Key;
            pending = -1;
            objects = new List<GameObject>();
            timers.Clear();
            Console.WriteLine("scene " + Application.loadedLevel + " " + scene.Key);
            scene.Value();
            foreach (var o in objects.ToList())
            {
                Awake(o);
            }
            Frame();
        }

        // One frame: Start for scripts that have not started, Update, then due Invokes, all in scaled time.
        public static void Frame()
        {
            Time.deltaTime = step * Time.timeScale;
            var scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts.Where(s => s.gameObject.activeInHierarchy))
            {
                Call(script, "Update");
            }
            foreach (var timer in timers.ToList())
            {
                timer.time -= Time.deltaTime;
                if (timer.time <= 0)
                {
                    timers.Remove(timer);
                    Call(timer.script, timer.method);
                }
            }
            Flush();
        }

        // Calls a message by name, private or public, as Unity does; a script without it is skipped.
        public static void Call(MonoBehaviour script, string message, params object[] args)
        {
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Invoke(MonoBehaviour script, string method, float time)
        {
            timers.Add(new Timer { script = script, method = method, time = time });
        }

        internal static void Awake(GameObject o)
        {
            if (!o.activeInHierarchy) return;
            foreach (var script in o.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
            {
                script.awoken = true;
                Call(script, "Awake");
            }
        }

        internal static GameObject Copy(GameObject original, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            foreach (var part in original.components)
            {
                copies[part] = part.CopyTo(copy);
            }
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, copies).transform.parent = copy.transform;
            }
            return copy;
        }

        // Takes an object and its children out of the loaded scene, to serve as a prefab.
        public static void Asset(GameObject o)
        {
            objects.Remove(o);
            foreach (var child in o.transform.children)
            {
                Asset(child.gameObject);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
