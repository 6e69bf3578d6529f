// The host's part of the stand-in: what the engine does around the scripts. It plays frames in the
// engine's order (Awake, Start, FixedUpdate per 0.02 s of scaled time, Update, Destroy at frame end),
// holds the keys the host presses, makes templates (prefabs) and keeps what the scripts asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static float fixedTime;

        /// <summary>The scene index SceneManager.LoadScene asked for, -1 before any.</summary>
        public static int loadedScene = -1;
        public static string openedURL;
        public static bool quitAsked;

        /// <summary>The live objects of the scene, templates left out.</summary>
        public static IEnumerable<GameObject> Objects => scene.Where(g => g.inScene).ToList();

        /// <summary>An object kept out of the scene until Instantiate copies it in.</summary>
        public static GameObject Template(string name) => new GameObject(name) { template = true };

        public static void Press(KeyCode key) => pressed.Add(key);
        public static void Release(KeyCode key) => pressed.Remove(key);

        /// <summary>Empties the scene and everything the stand-in keeps, for the next test.</summary>
        public static void Reset()
        {
            scene.Clear(); destroyQueue.Clear(); pressed.Clear(); before.Clear();
            Input.held.Clear(); Input.down.Clear(); Input.up.Clear();
            PlayerPrefs.Forget();
            Advertisement.Reset();
            Random.InitState(0);
            Time.timeScale = 1; fixedTime = 0;
            loadedScene = -1; openedURL = null; quitAsked = false;
        }

        /// <summary>Plays one frame of the given length in seconds.</summary>
        public static void Frame(float seconds)
        {
            Input.down.Clear(); Input.up.Clear(); Input.held.Clear();
            Input.held.UnionWith(pressed);
            Input.down.UnionWith(pressed.Except(before));
            Input.up.UnionWith(before.Except(pressed));
            before.Clear(); before.UnionWith(pressed);

            AwakeAll(scene.ToList());
            foreach (var b in Behaviours().Where(b => !b.started).ToList())
            {
                b.started = true;
                Run(b, "Start");
            }
            fixedTime += seconds * Time.timeScale;
            Time.deltaTime = Time.fixedDeltaTime;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6f && Time.timeScale > 0)
            {
                fixedTime -= Time.fixedDeltaTime;
                foreach (var b in Behaviours().ToList()) if (b.enabled && b.gameObject.activeInHierarchy) Run(b, "FixedUpdate");
            }
            Time.deltaTime = seconds * Time.timeScale;
            foreach (var b in Behaviours().ToList()) if (b.enabled && b.gameObject.activeInHierarchy) Run(b, "Update");

            foreach (var o in destroyQueue.ToList())
            {
                if (o is GameObject g) Remove(g);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            destroyQueue.Clear();
        }

        /// <summary>Plays frames of 1/60 s for the given seconds.</summary>
        public static void Play(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++) Frame(1 / 60f);
        }

        static void Remove(GameObject g)
        {
            foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
            g.destroyed = true;
            g.transform.parent = null;
            scene.Remove(g);
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            scene.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled);

        internal static void AwakeAll(IEnumerable<GameObject> objects)
        {
            foreach (var b in objects.Where(g => g.inScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Run(b, "Awake");
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static void Run(MonoBehaviour b, string method)
        {
            var key = (b.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null && !b.Gone) Call(b, m);
        }

        internal static void Call(MonoBehaviour b, MethodInfo m, params object[] args)
        {
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}
