// Stand-in for the Unity player loop, which the host drives: frames of 0.02 s (Start, Update,
// Invoke, coroutines, tweens, physics, LateUpdate, then destruction and scene loads), scenes and
// resources that the host registers, coroutines, Time, Debug, Application and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour b, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object o, float time)> doomed = new List<(Object, float)>();
        static readonly List<(AsyncOperation op, string scene, int frame)> asyncLoads = new List<(AsyncOperation, string, int)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static string pendingScene;
        internal static bool loading;
        internal static int frame;
        public static bool quit;
        public static string scene;
        /// <summary>Where log lines, URLs and ads are printed.</summary>
        public static Action<string> Output = Console.WriteLine;

        /// <summary>Ends the run: the scene's objects, scenes, resources, input, prefs and time.</summary>
        public static void Reset()
        {
            Unload();
            scenes.Clear();
            resources.Clear();
            PlayerPrefs.values.Clear();
            Input.Clear();
            asyncLoads.Clear();
            pendingScene = scene = null;
            frame = 0;
            quit = false;
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Registers a resource; a prefab gets no messages and stays out of every scene.</summary>
        public static Object AddAsset(string path, Func<Object> make)
        {
            loading = true;
            Object o = make();
            loading = false;
            if (o is GameObject g)
                foreach (var x in Tree(g, false)) { x.asset = true; objects.Remove(x); }
            if (path != null) resources[path] = o;
            return o;
        }

        /// <summary>For the host: the scene's object of that name, active or not.</summary>
        public static GameObject FindAny(string name) => objects.FirstOrDefault(g => g.name == name && !g.destroyed);

        internal static bool HasScene(string name)
        {
            if (!scenes.ContainsKey(name)) Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build");
            return scenes.ContainsKey(name);
        }

        internal static void LoadScene(string name) { if (HasScene(name)) pendingScene = name; }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            if (!HasScene(name)) return null;
            var op = new AsyncOperation();
            asyncLoads.Add((op, name, frame));
            return op;
        }

        /// <summary>Loads a scene now: the current scene's objects go, the builder runs, then the new objects wake.</summary>
        public static void Load(string name)
        {
            if (!HasScene(name)) return;
            Unload();
            scene = name;
            loading = true;
            scenes[name]();
            loading = false;
            foreach (var g in objects.Where(g => g.transform.parent == null && g.activeSelf).ToList()) Activate(g, true);
        }

        static void Unload()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            Physics.inside.Clear();
            LeanTween.tweens.Clear();
        }

        internal static void Destroy(Object o, float t) => doomed.Add((o, Time.time + t));

        static void DestroyNow(Object o)
        {
            if (o is Component c) c.go.comps.Remove(c);
            if (!(o is GameObject g)) { o.destroyed = true; return; }
            if (g.destroyed) return;
            foreach (var x in Tree(g, false).ToList())
            {
                foreach (var b in x.comps.OfType<Behaviour>().Where(b => b.awoken).ToList())
                {
                    if (b.enabled && x.live) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                x.destroyed = true;
                objects.Remove(x);
            }
            g.transform.Attach(null);
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(g => g.live).SelectMany(g => g.comps.OfType<MonoBehaviour>()).Where(b => b.awoken && b.enabled).ToList();

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            frame++;
            for (int pass = 0; pass < 10; pass++)
            {
                var fresh = Behaviours().Where(b => !b.started).ToList();
                if (fresh.Count == 0) break;
                foreach (var b in fresh.Where(b => !b.started && b.enabled && b.go.live)) { b.started = true; Call(b, "Start"); }
            }
            Each("Update");
            foreach (var i in invokes.Where(i => Time.time >= i.time - 1e-4f).ToList())
            {
                invokes.Remove(i);
                if (i.b) Call(i.b, i.method);
            }
            foreach (var c in coroutines.ToList())
            {
                if (c.done || !c.owner || !c.owner.go.live) { c.done = true; coroutines.Remove(c); }
                else if (Ready(c)) Step(c);
            }
            LeanTween.Step();
            // Physics steps once a frame, after Update and coroutines, in this stub; Unity runs
            // its fixed-step physics ahead of Update.
            Physics.Step();
            Each("LateUpdate");
            foreach (var d in doomed.Where(d => Time.time >= d.time - 1e-4f).ToList()) { doomed.Remove(d); DestroyNow(d.o); }
            foreach (var a in asyncLoads.ToList())
            {
                // An async load here gains 0.3 progress a frame, capped at 0.9, and loads its
                // scene on the fifth frame after it began, however large the scene; in Unity the
                // timing follows the real load.
                a.op.progress = Math.Min(0.9f, 0.3f * (frame - a.frame));
                if (frame - a.frame < 5) continue;
                asyncLoads.Clear();
                Load(a.scene);
                a.op.progress = 1;
                a.op.isDone = true;
                pendingScene = null;
            }
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; Load(s); }
            Input.EndFrame();
        }

        static void Each(string message)
        {
            foreach (var b in Behaviours().Where(b => b.started))
                if (b.enabled && b.go.live) Call(b, message);
        }

        /// <summary>Runs frames for the given game time, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0 && !quit; n--) Frame();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, string method)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && c.method == method)) c.done = true;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case Coroutine inner: return inner.done;
                case WaitForSeconds _: return Time.time >= c.until - 1e-4f;
                case AsyncOperation op: return op.isDone;
                case WWW w: return w.isDone;
                default: return c.frame < frame;
            }
        }

        /// <summary>Runs a coroutine up to its next yield; nested enumerators run inside it.</summary>
        static void Step(Coroutine c)
        {
            c.frame = frame;
            try
            {
                while (c.stack.Count > 0)
                {
                    IEnumerator top = c.stack.Peek();
                    if (!top.MoveNext()) { c.stack.Pop(); continue; }
                    object y = top.Current;
                    if (y is IEnumerator e) { c.stack.Push(e); continue; }
                    if (y is Coroutine k && k.done) continue;
                    if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
                    c.wait = y;
                    return;
                }
            }
            catch (Exception e) { Debug.LogError(e); }
            c.done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 s, so Time.time is frame × 0.02; Unity's deltaTime varies
        /// from frame to frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => (float)(Engine.frame * 0.02);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output(message?.ToString());
        public static void LogError(object message) => Engine.Output("Error: " + message);
    }

    public enum SystemLanguage { English, Korean }

    public static class Application
    {
        /// <summary>
        /// This always gives English, whereas Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static void LoadLevel(string name) => Engine.LoadScene(name);
        public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadSceneAsync(name);
        /// <summary>
        /// The URL is printed rather than opened, as Unity would open it.
        /// </summary>
        public static void OpenURL(string url) => Engine.Output("OpenURL: " + url);

        public static void Quit()
        {
            foreach (var b in Engine.objects.Where(g => g.live).SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList())
                Engine.Call(b, "OnApplicationQuit");
            Engine.quit = true;
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out var o) ? o : null;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in memory and cleared by Engine.Reset, so none outlasts a run; Unity
        /// stores PlayerPrefs on the device.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
        /// <summary>For the host: every saved key and value.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All => values.OrderBy(p => p.Key);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.LoadScene(name);
        public static AsyncOperation LoadSceneAsync(string name) => Engine.LoadSceneAsync(name);
    }
}
