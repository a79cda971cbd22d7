// Stand-in for the Unity player loop: the host API that builds scenes, runs frames and feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Timer> invokes = new List<Timer>();
        internal static List<(Object obj, double at)> doomed = new List<(Object, double)>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static int building;
        static readonly Dictionary<(Type, string), (MethodInfo, int)> methods = new Dictionary<(Type, string), (MethodInfo, int)>();

        public static Vector3 MousePosition;
        public static bool[] MouseButtons = new bool[3];
        public static Action<string> Log = Console.WriteLine;

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public int frame;
            public bool done;
        }

        public static void Reset(string prefsPath)
        {
            foreach (GameObject g in objects)
            {
                g.dead = true;
                foreach (Component c in g.comps) c.dead = true;
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            scenes.Clear();
            assets.Clear();
            building = 0;
            Time.Reset();
            Input.Reset();
            MousePosition = Vector3.zero;
            MouseButtons = new bool[3];
            Random.rng = new System.Random(0);
            SceneManager.Reset();
            PlayerPrefs.Open(prefsPath);
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject g) g.asset = true;
        }

        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building > 0) return;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.dead && !b.awoken && b.gameObject.activeInHierarchy) Activate(b);
        }

        public static void LoadScene(string name) => SceneManager.LoadScene(name);

        public static void Frame()
        {
            // Each frame hands Time.Advance a fixed step of 0.02 seconds, whereas Unity's frame
            // time follows the real clock.
            Time.Advance(0.02f);
            Input.Advance();
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all)
                if (Runs(b) && !b.started)
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
                }
            // No FixedUpdate message is ever sent here. Unity sends it on its own fixed timestep,
            // which can run several times in a frame or not at all.
            Each(all, "Update");
            Resume(false);
            foreach (Timer i in invokes.ToArray())
            {
                if (i.done || Time.now < i.at - 1e-6 || i.frame == Time.frameCount) continue;
                if (i.owner.dead) { i.done = true; continue; }
                i.done = true;
                Call(i.owner, i.method);
            }
            invokes.RemoveAll(i => i.done);
            Each(all, "LateUpdate");
            // OnGUI is called once per frame here, whereas Unity calls it once for each GUI event,
            // which is usually several times a frame.
            Each(all, "OnGUI");
            Resume(true);
            List<(Object obj, double at)> due = doomed.FindAll(d => d.at <= Time.now + 1e-6);
            doomed.RemoveAll(d => d.at <= Time.now + 1e-6);
            foreach ((Object obj, double at) d in due) Kill(d.obj);
            objects.RemoveAll(g => g.dead);
            behaviours.RemoveAll(b => b.dead);
            SceneManager.Tick();
            Input.down.Clear();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        // The scene's root objects, inactive ones included, in creation order.
        public static GameObject[] Roots() => objects.FindAll(g => !g.dead && g.InScene && g.transform.parent == null).ToArray();

        public static void PressKey(KeyCode key) => Input.next.Add(key);
        public static void SetAxis(string name, float v) => Input.axes[name] = v;
        public static void Collide(GameObject a, GameObject b) => Physics.Deliver(a, b);

        static bool Runs(MonoBehaviour b) =>
            !b.dead && b.awoken && b.enabled && b.gameObject.activeInHierarchy && b.gameObject.InScene;

        static void Each(MonoBehaviour[] all, string message)
        {
            foreach (MonoBehaviour b in all) if (b.started && Runs(b)) Call(b, message);
        }

        // Lifecycle messages are found by name, private ones included, as Unity does.
        internal static (MethodInfo m, int n) Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var r)) return r;
            for (Type t = type; t != null && r.Item1 == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { r = (m, m.GetParameters().Length); break; }
            return methods[(type, name)] = r;
        }

        // Exceptions in messages are logged and the frame goes on, as in Unity.
        internal static object Call(MonoBehaviour b, string name, object arg = null)
        {
            (MethodInfo m, int n) = Method(b.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(b, n == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        internal static void Activate(MonoBehaviour b)
        {
            if (building > 0 || !b.gameObject.InScene) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
                if (b.dead || !b.gameObject.activeInHierarchy) return;
            }
            if (b.enabled && !b.enableSent)
            {
                b.enableSent = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Deactivate(MonoBehaviour b, bool stopRoutines)
        {
            if (stopRoutines) Stop(b);
            if (!b.enableSent) return;
            b.enableSent = false;
            Call(b, "OnDisable");
        }

        // The GameObject's activeInHierarchy became `on`: tell its behaviours and its active children's.
        internal static void Propagate(GameObject g, bool on)
        {
            foreach (Component c in g.comps.ToArray())
                if (c is MonoBehaviour m && !m.dead)
                {
                    if (!on) Deactivate(m, true);
                    else if (g.activeInHierarchy) Activate(m);
                }
            foreach (Transform t in g.transform.kids.ToArray())
                if (t.gameObject.self) Propagate(t.gameObject, on);
        }

        internal static void Kill(Object o)
        {
            if (o is null || o.dead) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Propagate(g, false);
                KillTree(g);
                g.transform.par?.kids.Remove(g.transform);
                return;
            }
            if (o is MonoBehaviour m)
            {
                Deactivate(m, true);
                if (m.awoken) Call(m, "OnDestroy");
            }
            if (o is Component c) c.gameObject?.comps.Remove(c);
            o.dead = true;
        }

        static void KillTree(GameObject g)
        {
            g.dead = true;
            foreach (Component c in g.comps.ToArray())
            {
                if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
                c.dead = true;
            }
            foreach (Transform t in g.transform.kids.ToArray()) KillTree(t.gameObject);
        }

        internal static Coroutine Run(MonoBehaviour b, IEnumerator it)
        {
            var c = new Coroutine { it = it, owner = b };
            if (it == null) c.done = true;
            else if (b.gameObject != null && !b.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                c.done = true;
            }
            else
            {
                routines.Add(c);
                Step(c);
            }
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            bool more;
            try { more = c.it.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || c.done)
            {
                c.done = true;
                return;
            }
            object w = c.it.Current;
            if (w is WaitForSeconds s) c.until = Time.now + s.seconds;
            c.wait = w;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.dead) { c.done = true; continue; }
                bool ready;
                try
                {
                    ready = c.wait switch
                    {
                        WaitForEndOfFrame _ => endOfFrame,
                        _ when endOfFrame || c.frame == Time.frameCount => false,
                        WaitForSeconds _ => Time.now >= c.until - 1e-6,
                        WaitUntil u => u.predicate(),
                        _ => true
                    };
                }
                catch (Exception e) { Debug.LogException(e); c.done = true; continue; }
                if (ready) Step(c);
            }
            routines.RemoveAll(c => c.done);
        }

        internal static void Stop(MonoBehaviour b)
        {
            foreach (Coroutine c in routines) if (c.owner == (object)b) c.done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator it;
        internal MonoBehaviour owner;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitUntil
    {
        internal Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public class AsyncOperation : YieldInstruction { }
}
