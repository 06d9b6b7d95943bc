// Stands in for the Unity engine: only what the scripts and example/ call, with no physics or
// rendering. example/ does the engine's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // The live scene: its root objects, each holding its children.
        internal static readonly List<Transform> roots = new List<Transform>();

        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original) => Copy(original, null);

        static GameObject Copy(GameObject original, Transform parent)
        {
            // The copy keeps the original's name in this stub, where Unity appends "(Clone)".
            GameObject copy = (GameObject)original.MemberwiseClone();
            copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
            copy.components.ForEach(c => c.gameObject = copy);
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            original.transform.children.ForEach(child => Copy(child.gameObject, copy.transform));
            return copy;
        }

        /// <summary>
        /// Removes the object at once in this stub, unlike Unity, which destroys it only after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(GameObject obj) => obj.transform.siblings.Remove(obj.transform);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive objects are found too in this stub; Unity's FindObjectsOfType skips them.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object => Live(roots).SelectMany(t => t.gameObject.components).OfType<T>().ToArray();

        static IEnumerable<Transform> Live(IEnumerable<Transform> transforms) => transforms.SelectMany(t => Live(t.children).Prepend(t));
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            roots.Add(transform);
        }

        public Transform transform => (Transform)components[0];

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // The engine calls Start, Update and OnCollisionEnter this way, private ones too.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : Component
        {
            // Inactive children are searched too in this stub; Unity skips them unless told to
            // include them.
            return GetComponent<T>() ?? transform.children.Select(child => child.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform holder;
        public Vector3 position;
        public Vector3 eulerAngles;

        internal List<Transform> siblings => holder == null ? roots : holder.children;

        public Transform parent
        {
            get => holder;
            set
            {
                siblings.Remove(this);
                holder = value;
                siblings.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360, (eulerAngles.y + yAngle) % 360, (eulerAngles.z + zAngle) % 360);
        }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Animator : Component
    {
        public void Play(string stateName) => Console.WriteLine("animation " + stateName);
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;

        public void Play() => Console.WriteLine("sound " + clip.name);
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Collision
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color grey => new Color(.5f, .5f, .5f, 1);

        public static Color operator +(Color c, Color d) => new Color(c.r + d.r, c.g + d.g, c.b + d.b, c.a + d.a);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax)
        {
            float h = Between(hueMin, hueMax), s = Between(saturationMin, saturationMax), v = Between(valueMin, valueMax);
            float channel(int n)
            {
                float k = (n + h * 6) % 6;
                return v - v * s * Math.Clamp(Math.Min(k, 4 - k), 0, 1);
            }
            return new Color(channel(5), channel(3), channel(1), 1);
        }

        static float Between(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    // The host sets what is pressed for this frame.
    public static class Input
    {
        public static string keyDown;
        public static bool mouseDown, mouse, mouseUp;

        public static bool GetKeyDown(string name) => name == keyDown;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        public static bool GetMouseButton(int button) => button == 0 && mouse;

        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    public static class Debug
    {
        /// <summary>
        /// Only prints in this stub, unlike Unity, where it pauses the editor.
        /// </summary>
        public static void Break() => Console.WriteLine("paused");
    }

    public static class Time
    {
        /// <summary>
        /// A fixed sixtieth of a second, unlike Unity, which gives the time the last frame took.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    // Kept in the working folder, a line key=value each, so saved progress outlasts a run.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, int> Read()
        {
            return File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key) => Read().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static readonly EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        // The host lays out each scene with one of these, in build order.
        public static Action[] layouts;
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Loads at once and calls Start on each object right away, unlike Unity, which finishes
        /// the load in the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Object.roots.Clear();
            active = new Scene(sceneBuildIndex);
            layouts[sceneBuildIndex]();
            foreach (Transform transform in Object.FindObjectsOfType<Transform>())
            {
                transform.gameObject.SendMessage("Start");
            }
        }
    }
}
