// Stand-in for the Unity engine's player loop, scenes, time, input, saved prefs, logging and
// application calls. Host is the one type that is not the engine's own: a host program registers
// its scene builders with it, holds keys and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static string sceneToLoad;
        /// <summary>While above 0 a scene or a copy is being built, and new scripts wait to wake.</summary>
        internal static int holding;
        internal static int frame;

        /// <summary>Runs an action once its owner's due time has come, in a later frame.</summary>
        internal sealed record Timer(MonoBehaviour Owner, float Due, Action Action)
        {
            public int Frame { get; } = frame;
        }

        public static void Register(string scene, Action build) => scenes[scene] = build;

        public static void Hold(KeyCode key, bool down)
        {
            if (down) keys.Add(key); else keys.Remove(key);
        }

        public static IReadOnlyDictionary<string, int> Prefs => PlayerPrefs.values;

        /// <summary>
        /// One frame: Start for new scripts, FixedUpdate, rigidbodies moved by their velocity, Update,
        /// invokes and coroutines that are due, destroys that are due, then a requested scene load.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            StartNew();
            Each("FixedUpdate");
            foreach (Rigidbody body in all.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToArray())
            {
                if (!body.isKinematic)
                {
                    body.transform.position += body.velocity * Time.deltaTime;
                }
            }
            StartNew();
            Each("Update");
            foreach (Timer timer in timers.ToArray())
            {
                if (!timer.Owner || (timer.Frame < frame && Time.time >= timer.Due))
                {
                    timers.Remove(timer);
                    if (timer.Owner) timer.Action();
                }
            }
            foreach (var entry in destroys.ToArray())
            {
                if (Time.time >= entry.due)
                {
                    destroys.Remove(entry);
                    Remove(entry.obj);
                }
            }
            if (sceneToLoad != null)
            {
                Load(sceneToLoad);
            }
        }

        static IEnumerable<MonoBehaviour> Scripts() => all.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();

        static bool Live(MonoBehaviour s) => s && s.enabled && s.gameObject.activeInHierarchy;

        static void StartNew()
        {
            MonoBehaviour[] fresh;
            while ((fresh = Scripts().Where(s => s.awoken && !s.started && Live(s)).ToArray()).Length > 0)
            {
                foreach (MonoBehaviour script in fresh)
                {
                    script.started = true;
                    Call(script, "Start", new object[0]);
                }
            }
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.started && Live(script))
                {
                    Call(script, method, new object[0]);
                }
            }
        }

        internal static void Wake(IEnumerable<MonoBehaviour> scripts)
        {
            foreach (MonoBehaviour script in scripts.ToArray())
            {
                if (!script.awoken && script && script.gameObject.activeInHierarchy)
                {
                    script.awoken = true;
                    Call(script, "Awake", new object[0]);
                }
            }
        }

        internal static void Release()
        {
            if (--holding == 0)
            {
                Wake(Scripts());
            }
        }

        /// <summary>
        /// Calls a script's method with that name and number of arguments, if it has one. A returned
        /// IEnumerator runs as a coroutine; an exception is logged, as the engine does.
        /// </summary>
        internal static bool Call(MonoBehaviour script, string name, object[] args)
        {
            var key = (script.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                method = methods[key] = script.GetType()
                    .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                if (method.Invoke(script, args) is IEnumerator routine)
                {
                    Step(script, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
            return true;
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled seconds.</summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
                timers.Add(new Timer(owner, Time.time + wait, () => Step(owner, routine)));
            }
        }

        static void Remove(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray())
                {
                    Remove(child.gameObject);
                }
                g.transform.SetParent(null);
                foreach (MonoBehaviour script in g.GetComponents<MonoBehaviour>())
                {
                    if (script.awoken) Call(script, "OnDestroy", new object[0]);
                }
                g.components.ForEach(c => c.destroyed = true);
                all.Remove(g);
            }
            else if (obj is Component c && c.gameObject)
            {
                if (c is MonoBehaviour script && script.awoken) Call(script, "OnDestroy", new object[0]);
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        /// <summary>Destroys every root not kept by DontDestroyOnLoad, builds the scene, then wakes it.</summary>
        static void Load(string scene)
        {
            sceneToLoad = null;
            foreach (GameObject root in all.Where(g => g.transform.parent == null && !g.kept).ToArray())
            {
                Remove(root);
            }
            holding++;
            scenes[scene]();
            Release();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>Each frame runs one physics step, so a step spans the frame's time.</summary>
        public static float fixedDeltaTime => deltaTime;
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Saved settings, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
    }
}
