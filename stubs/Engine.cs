// Stand-in for the game engine's object model and frame loop (namespace UnityEngine). It is not the
// engine: a plain replacement, written from what the scripts in src/ call, that lets them run. The
// host builds objects, sets public fields and input, then calls Engine.Step(seconds) once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Gone(Object o) => (object)o == null || o.destroyed;
        // A destroyed object compares equal to null and tests false, as the scripts expect.
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent<Transform>();
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here: no OnEnable or OnDisable is called and coroutines keep
        /// running. Unity sends those messages and stops the object's coroutines when it is
        /// deactivated.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>Adding a RectTransform (do it first) replaces the plain Transform.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T && !c.destroyed);

        /// <summary>Like the engine, searches active objects only: an inactive one gives null.</summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            var found = activeInHierarchy ? GetComponent<T>() : null;
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// A tag that no object carries gives null in this stub, unlike Unity, which throws when
        /// the tag is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();

        /// <summary>Calls the parameterless method of that name, private too, on every script of the object.</summary>
        public void SendMessage(string methodName)
        {
            // A method that no script has is skipped silently here. Unity by default logs an error
            // for a message with no receiver.
            foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(script, methodName);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        /// <summary>
        /// Returns nothing, and any yielded value other than WaitForSeconds, a nested enumerator
        /// included, just waits a frame. Unity returns a Coroutine and runs a yielded IEnumerator
        /// as a nested coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>The host's entry: one call a frame.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour script, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(MonoBehaviour script, IEnumerator routine, float at, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static bool inFrame, clearScene;
        static int frame;

        /// <summary>Exceptions the scripts threw; like the engine, the frame goes on after one.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        /// <summary>An empty scene, time and input at rest, no saved values: for the host between runs.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToArray()) DestroyNow(o);
            invokes.Clear(); routines.Clear(); doomed.Clear(); touching.Clear(); errors.Clear();
            Time.Reset(); Input.Reset(); PlayerPrefs.DeleteAll(); Application.Reset();
            Screen.width = 960; Screen.height = 640;
        }

        public static void Step(float seconds)
        {
            inFrame = true;
            frame++;
            Time.Advance(seconds);
            // Awake runs at the next Step here. Unity calls it as soon as an active object gets
            // the script.
            foreach (var b in Scripts().Where(b => !b.awoken && b.gameObject.activeInHierarchy))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            Run(null);
            // FixedUpdate runs exactly once per Step, whatever the step length. Unity runs it on
            // its fixed timestep, zero or several times a frame.
            Run("FixedUpdate");
            Triggers();
            Run("Update");
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (!i.script.destroyed) Call(i.script, i.method);
            }
            foreach (var r in routines.Where(r => r.at <= Time.time && r.frame < frame).ToList())
            {
                routines.Remove(r);
                if (!r.script.destroyed) Resume(r.script, r.routine);
            }
            Run("LateUpdate");
            foreach (var agent in objects.ToArray().SelectMany(o => o.components.OfType<AI.NavMeshAgent>()).ToArray()) agent.Walk();
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.obj);
            }
            if (clearScene) foreach (var o in objects.ToArray()) DestroyNow(o);
            clearScene = inFrame = false;
            Input.EndFrame();
        }

        static MonoBehaviour[] Scripts() => objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        // Start runs once, before the script's first FixedUpdate or Update, while it is active and enabled.
        static void Run(string message)
        {
            foreach (var b in Scripts())
            {
                if (b.destroyed || !b.awoken || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                if (message != null) Call(b, message);
            }
        }

        internal static void Call(MonoBehaviour script, string method, params object[] args)
        {
            var m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, args.Select(a => a.GetType()).ToArray(), null);
            try { m?.Invoke(script, args); }
            catch (TargetInvocationException e) { Fail(e.InnerException); }
        }

        static void Fail(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine(e);
        }

        // A coroutine runs to its next yield; null waits a frame, WaitForSeconds waits scaled seconds.
        internal static void Resume(MonoBehaviour script, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    routines.Add((script, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
            }
            catch (Exception e) { Fail(e); }
        }

        // Pairs of live colliders, one of them a trigger, that overlap send enter, stay and exit to both objects.
        static void Triggers()
        {
            var live = objects.ToArray().SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                    if ((live[i].isTrigger || live[j].isTrigger) && live[i].gameObject != live[j].gameObject && live[i].Overlaps(live[j]))
                        now.Add((live[i], live[j]));
            foreach (var p in now) Send(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in touching.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live).ToList()) Send(p, "OnTriggerExit");
            touching = now;
        }

        static void Send((Collider a, Collider b) pair, string message)
        {
            foreach (var s in pair.a.gameObject.components.OfType<MonoBehaviour>().ToArray()) Call(s, message, pair.b);
            foreach (var s in pair.b.gameObject.components.OfType<MonoBehaviour>().ToArray()) Call(s, message, pair.a);
        }

        internal static IEnumerable<Collider> Colliders() => objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live);

        internal static void Destroy(Object obj, float t)
        {
            if (!inFrame && t <= 0) DestroyNow(obj);
            else doomed.Add((obj, Time.time + t));
        }

        /// <summary>
        /// Calls no OnDisable or OnDestroy, which Unity sends to destroyed scripts.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                objects.Remove(g);
                foreach (var c in g.components) c.destroyed = true;
                for (int i = g.transform.childCount - 1; i >= 0; i--) DestroyNow(g.transform.GetChild(i).gameObject);
                g.transform.parent = null;
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
        }

        // Loading a level clears the scene at the end of the frame (at once outside one) for the host to fill.
        internal static void ClearScene()
        {
            if (inFrame) clearScene = true;
            else foreach (var o in objects.ToArray()) DestroyNow(o);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            unscaledTime += seconds;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = time = unscaledTime = timeSinceLevelLoad = 0;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory until DeleteAll. Unity's PlayerPrefs persist between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum ScreenOrientation { Unknown, Portrait, Landscape }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static NetworkReachability internetReachability;
        /// <summary>The last address given to OpenURL; nothing is opened.</summary>
        public static string openedURL;
        static readonly List<string> levels = new List<string>();
        public static string loadedLevelName { get; private set; } = "";
        public static int loadedLevel => levels.IndexOf(loadedLevelName);

        public static void OpenURL(string url) => openedURL = url;

        /// <summary>
        /// Indexes names in the order they were first loaded, not Unity's build list, and an index
        /// not yet loaded throws ArgumentOutOfRangeException.
        /// </summary>
        public static void LoadLevel(int index) => LoadLevel(levels[index]);

        public static void LoadLevel(string name)
        {
            // Any name loads here, while Unity fails for a scene missing from its build settings.
            if (!levels.Contains(name)) levels.Add(name);
            loadedLevelName = name;
            Time.timeSinceLevelLoad = 0;
            Engine.ClearScene();
        }

        internal static void Reset()
        {
            platform = RuntimePlatform.WindowsEditor;
            internetReachability = NetworkReachability.NotReachable;
            openedURL = null;
            loadedLevelName = "";
        }
    }

    public static class Screen
    {
        public static int width = 960, height = 640;
        public static ScreenOrientation orientation;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing, while Unity vibrates the device.
        /// </summary>
        public static void Vibrate() { }
    }

    public static class Resources
    {
        /// <summary>A new object of that type named path, when Resources/path.png lies beside the program; else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) return null;
            var o = (Object)Activator.CreateInstance(systemTypeInstance);
            o.name = path;
            return o;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}
