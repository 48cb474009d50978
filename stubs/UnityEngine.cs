// Stand-in for the Unity engine, which cannot run here: only the members the game's scripts call,
// and Engine, which plays frames the way Unity does. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object { public string name; }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class GameObject : Object
    {
        public readonly List<Component> components = new();
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = null)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        // Awake runs as the component is added.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            // Awake runs here even on an inactive object, unlike Unity, which waits until the
            // object is first activated.
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Only the flag changes, with no children and no OnEnable or OnDisable calls, unlike
        /// Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Transform : Component
    {
        Vector3 angles;
        static float Wrap(float angle) => (angle % 360 + 360) % 360;
        // Read back between 0 and 360, as Unity does.
        public Vector3 localEulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }
    }

    public class RectTransform : Transform { public Vector2 anchoredPosition; }

    public record struct Vector2(float x, float y)
    {
        public static Vector2 up => new(0, 1);
        public static Vector2 operator *(Vector2 v, float d) => new(v.x * d, v.y * d);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public static class Mathf { public static int FloorToInt(float f) => (int)Math.Floor(f); }

    /// <summary>
    /// This is a settable field that Engine.Frame fills, whereas Unity's deltaTime is read-only.
    /// </summary>
    public static class Time { public static float deltaTime; }

    public static class Random
    {
        static readonly System.Random random = new();
        // The int maximum is left out; the float maximum is included.
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * (random.Next(0x1000001) / (float)0x1000000);
    }

    // Kept in a file in the working folder, so they last from one run to the next.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;
        static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new();

        public static string GetString(string key, string defaultValue = "") => Prefs.GetValueOrDefault(key, defaultValue);
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            // Every set rewrites the whole file at once, whereas Unity writes PlayerPrefs to disk
            // on Save or when the application quits.
            File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
        }

        public static void DeleteAll()
        {
            prefs = new();
            File.Delete(file);
        }
    }

    public static class Application { public static void OpenURL(string url) => Console.WriteLine("Open " + url); }

    // A straight line from (timeStart, valueStart) to (timeEnd, valueEnd), held at its ends.
    public record AnimationCurve(float timeStart, float valueStart, float timeEnd, float valueEnd)
    {
        public float Evaluate(float time) =>
            valueStart + (valueEnd - valueStart) * Math.Clamp((time - timeStart) / (timeEnd - timeStart), 0, 1);
    }

    public class Animator : Component
    {
        public string state;
        /// <summary>
        /// Only the state name is kept: layer and normalizedTime are ignored and nothing animates,
        /// unlike Unity.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class CanvasGroup : Component { public float alpha = 1; }
    public class AudioSource : Component { public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound " + clip.name); }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    // Unity's part: Start once before an object's first Update, then Update each frame on active objects.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (var o in objects.ToArray())
                foreach (var script in o.components.OfType<MonoBehaviour>().ToArray())
                    if (o.activeSelf)
                    {
                        if (!script.started)
                        {
                            script.started = true;
                            script.Call("Start");
                        }
                        script.Call("Update");
                    }
        }

        // Plays the given seconds as frames of 1/60 s.
        public static void Play(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
                Frame(1 / 60f);
        }

        public static void Reset()
        {
            objects.Clear();
            PlayerPrefs.DeleteAll();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }
    public class Image : Component { public Sprite sprite; public float fillAmount = 1; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string loadedScene;
        /// <summary>
        /// Only the name is recorded and no objects are unloaded or loaded, unlike Unity's
        /// single-mode load.
        /// </summary>
        public static void LoadScene(string sceneName) => loadedScene = sceneName;
    }
}

namespace UnityEngine.Events { }
