// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which no
// registry serves. It is not Unity and renders nothing: it holds the members the game's scripts call,
// and Engine, the host's side, which keeps the live objects and runs one frame a call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).FirstOrDefault() as T;
        }

        // The array has the asked element type, so that "as AudioSource[]" works on it.
        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Engine.gameObjects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }

        // As in Unity, a destroyed object equals null.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.gameObjects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) { active = value; }

        /// <summary>
        /// In Unity, adding a component to an active GameObject calls its Awake at once. This stub
        /// sends no message here; Awake and Start wait for the next Engine.Frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// A routine here keeps running until the next scene load, even if its GameObject is
        /// deactivated. Unity stops coroutines when the GameObject is disabled or the MonoBehaviour
        /// is destroyed, and it returns a Coroutine, where this returns nothing.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(routine);
        }

        // Finds the IEnumerator method by name, private ones too.
        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            StartCoroutine((IEnumerator)method.Invoke(this, null));
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x:0.#}, {y:0.#}, {z:0.#})";
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // Angles simply add and take % 360, so turning below zero gives negative values such
            // as -10. Unity reports eulerAngles between 0 and 360, which would give 350.
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360, (eulerAngles.y + yAngle) % 360, (eulerAngles.z + zAngle) % 360);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class AudioListener : Behaviour { }

    public class Animation : Behaviour
    {
        public string clipPlayed { get; private set; }
        public void Play(string animation) { clipPlayed = animation; }
    }

    public enum KeyCode { Escape }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class WaitForSeconds
    {
        internal float left;
        public WaitForSeconds(float seconds) { left = seconds; }
    }

    public static class Application
    {
        public static string openedURL;
        public static bool quitCalled;
        public static void OpenURL(string url) { openedURL = url; Console.WriteLine("Opening " + url); }
        public static void Quit() { quitCalled = true; Console.WriteLine("Application quits"); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadSceneAsync(name); }
    }

    // One store for the run; a missing key reads 0 or "".
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> store = new Dictionary<string, object>();
        public static IReadOnlyDictionary<string, object> entries => store;
        public static int GetInt(string key) => store.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => store.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) { store[key] = value; }
        public static void SetString(string key, string value) { store[key] = value; }
        /// <summary>
        /// Prefs live only in memory for the run and Save does nothing, whereas Unity writes them
        /// to disk.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() { store.Clear(); }
    }

    /// <summary>
    /// The host's side: the live GameObjects of the scene, and Frame, the player loop: a pending scene
    /// load, Awake then Start on components not yet started, Update, then the coroutines.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<(IEnumerator routine, int frame)> routines = new List<(IEnumerator, int)>();
        static int frameCount;

        internal static void StartRoutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((routine, frameCount));
            }
        }

        internal static void DestroyAll()
        {
            foreach (GameObject g in gameObjects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            gameObjects.Clear();
            routines.Clear();
        }

        public static void Frame(float seconds)
        {
            frameCount++;
            SceneManagement.SceneManager.ApplyPendingLoad();
            Time.deltaTime = seconds * Time.timeScale;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake"); }
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours()) { Send(b, "Update"); }
            // A routine started in this frame waits for the next one.
            foreach (var r in routines.Where(r => r.frame != frameCount).ToArray())
            {
                if (r.routine.Current is WaitForSeconds wait && (wait.left -= Time.deltaTime) > 0.0001f)
                {
                    continue;
                }
                if (!r.routine.MoveNext())
                {
                    routines.Remove(r);
                }
            }
        }

        static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType(typeof(MonoBehaviour))
            .Cast<MonoBehaviour>().Where(b => b.enabled).ToArray();

        static void Send(MonoBehaviour b, string message)
        {
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(b, null);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Dropdown : Behaviour
    {
        public int value;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    /// <summary>
    /// The scenes in build order, each a name and the code that builds its objects, filled by the
    /// host. A load takes effect at the next frame.
    /// </summary>
    public static class SceneManager
    {
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int active = -1, pending = -1;

        public static Scene GetActiveScene() => new Scene { buildIndex = active, name = active < 0 ? "" : scenes[active].name };

        public static void LoadSceneAsync(string sceneName)
        {
            int index = scenes.FindIndex(s => s.name == sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' is not in the build");
                return;
            }
            LoadSceneAsync(index, LoadSceneMode.Single);
        }

        public static void LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            // Unity returns an AsyncOperation and loads over later frames. Here nothing is
            // returned, and the whole swap happens at the next Engine.Frame.
            pending = sceneBuildIndex;
        }

        internal static void ApplyPendingLoad()
        {
            if (pending < 0)
            {
                return;
            }
            active = pending;
            pending = -1;
            Engine.DestroyAll();
            scenes[active].build();
        }
    }
}
