// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement), which no registry serves. It is
// not the engine and rebuilds none of it: it holds only the members that the game's scripts, the example and
// the tests call, so that the scripts run in a console program. The example does the engine's part: it builds
// the scene in code and calls Start and Update (AddComponent runs Awake, as Unity does).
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
        public virtual string name { get; set; }

        // A copy named "NAME(Clone)", put in the scene. Only the name is copied: the game's prefabs are blank here.
        public static Object Instantiate(Object original) => new GameObject(original.name + "(Clone)");

        public static T[] FindObjectsOfType<T>() => SceneManager.roots.SelectMany(root => root.GetComponentsInChildren<T>()).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public sealed class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            SceneManager.roots.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Includes inactive children.
        public T[] GetComponentsInChildren<T>()
        {
            IEnumerable<T> found = components.OfType<T>();
            for (int i = 0; i < transform.childCount; i++)
            {
                found = found.Concat(transform.GetChild(i).gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        // Calls the method of that name, public or not, on each component that has one.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToList())
            {
                Send(component, methodName);
            }
        }

        static void Send(Component component, string methodName)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(component, null);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (parentTransform == null) SceneManager.roots.Remove(gameObject); else parentTransform.children.Remove(this);
                parentTransform = value;
                if (value == null) SceneManager.roots.Add(gameObject); else value.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parentTransform == null ? SceneManager.roots.IndexOf(gameObject) : parentTransform.children.IndexOf(this);
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Rect rect;

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) rect.width = size; else rect.height = size;
        }
    }

    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    // Keeps the Euler angles it is made from: nothing here rotates.
    public record struct Quaternion(Vector3 eulerAngles)
    {
        public static Quaternion Euler(Vector3 euler) => new Quaternion(euler);
    }

    public record struct Color(float r, float g, float b, float a = 1);

    public struct Rect
    {
        public float width;
        public float height;
    }

    // Set by the host each frame.
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenuAttribute : Attribute
    {
        public readonly string menuItem;
        public ContextMenuAttribute(string itemName) => menuItem = itemName;
    }

    // No sound is made: it only keeps whether it plays.
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Sprite : Object
    {
    }

    // Values are kept in memory; Save writes them to PlayerPrefs.txt in the working directory, one "key=value"
    // a line, and the first read loads that file, as Unity keeps prefs between runs.
    public static class PlayerPrefs
    {
        const string filePath = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(filePath)
            ? File.ReadAllLines(filePath).Where(line => line.Contains('=')).Select(line => line.Split('='))
                .ToDictionary(pair => pair[0].Trim(), pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void DeleteAll() => values = new Dictionary<string, int>();
        public static void Save() => File.WriteAllLines(filePath, Values.Select(pair => pair.Key + "=" + pair.Value));
    }

    // The asset database: a path gives a blank placeholder GameObject named after it, outside the scene (the
    // game's prefabs are art, not written).
    public static class Resources
    {
        public static Object Load(string path)
        {
            GameObject asset = new GameObject(path);
            SceneManager.roots.Remove(asset);
            return asset;
        }
    }

    // Static batching is the renderer's work: here it does nothing.
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public GameObject[] GetRootGameObjects() => SceneManager.roots.ToArray();
    }

    // Scenes are not written: loading one records its name and, as Unity drops the scene before, empties the
    // list of root objects; the host then builds what a scene holds.
    public static class SceneManager
    {
        internal static List<GameObject> roots = new List<GameObject>();
        static string activeSceneName = "";

        public static void LoadScene(string sceneName)
        {
            activeSceneName = sceneName;
            roots = new List<GameObject>();
        }

        public static Scene GetActiveScene() => new Scene { name = activeSceneName };
    }
}
