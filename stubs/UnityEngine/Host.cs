// Stand-in for the Unity 4 engine API (not Unity itself): Host, the engine's own loop (frames, lifecycle, coroutines), driven by the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal static event Action onReset;
        // Exceptions thrown by lifecycle messages and coroutines: logged and skipped, as the engine does.
        public static List<Exception> errors = new List<Exception>();

        internal static string pendingLevel;
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> delayedDestroys = new List<KeyValuePair<Object, float>>();
        static double fixedTime;
        static int frame;
        const float Epsilon = 1e-5f;

        internal static RuntimePlatform DesktopPlatform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
        }

        // ---- host-side API ----

        public static void Frame(float seconds = 1f / 30)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour b in Behaviours())
                if (Runs(b) && !b.started) { b.started = true; Message(b, "Start"); }

            float dt = Time.deltaTime;
            fixedTime += dt;
            while (fixedTime >= Time.fixedDeltaTime - Epsilon)
            {
                fixedTime -= Time.fixedDeltaTime;
                // Only deltaTime changes during FixedUpdate, and Time.time keeps the frame's
                // value; in Unity, Time.time reads as fixedTime inside FixedUpdate.
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour b in Behaviours())
                    if (Runs(b) && b.started) Message(b, "FixedUpdate");
            }
            Time.deltaTime = dt;

            foreach (MonoBehaviour b in Behaviours())
                if (Runs(b) && b.started) Message(b, "Update");

            foreach (Coroutine c in routines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.go.inScene || !c.owner.go.activeInHierarchy) { c.done = true; routines.Remove(c); }
                else if (c.owner.enabled && c.startFrame != frame) Step(c);
            }

            foreach (MonoBehaviour b in Behaviours())
                if (Runs(b) && b.started) Message(b, "LateUpdate");

            EndOfFrame();
            frame++;
        }

        public static void Run(float seconds, float step = 1f / 30)
        {
            int frames = (int)Math.Ceiling(seconds / step - 1e-4);
            for (int i = 0; i < frames; i++) Frame(step);
        }

        public static void OnGUI()
        {
            foreach (MonoBehaviour b in Behaviours())
                if (Runs(b)) Message(b, "OnGUI");
        }

        public static void Reset()
        {
            foreach (GameObject g in Snapshot()) Kill(g);
            foreach (Object o in Resources.registry.Values)
                if (o is GameObject g) foreach (GameObject t in g.Tree(false)) Kill(t);
                else o.destroyed = true;
            GameObject.live.Clear();
            Resources.registry.Clear();
            routines.Clear();
            pendingDestroys.Clear();
            delayedDestroys.Clear();
            pendingLevel = null;
            fixedTime = 0;
            frame = 0;
            Time.time = Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.Clear();
            GUI.ClearFrame();
            Application.loadedLevelName = "";
            Application.platform = DesktopPlatform;
            Application.internetReachability = NetworkReachability.NotReachable;
            Application.quitRequested = false;
            errors.Clear();
            if (onReset != null) onReset();
        }

        static List<GameObject> Snapshot() { return new List<GameObject>(GameObject.live); }

        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false) { asset = true };
        }

        public static void Send(Component c, string method, params object[] args) { Invoke(c, method, args); }

        public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }

        // This frame's touches; like the keys, they are cleared at the end of the frame.
        public static void SetTouches(params Touch[] touches) { Input.touchList = touches; }

        // ---- messages by name ----

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            string key = type.FullName + ":" + name + ":" + argc;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argc) { found = m; break; }
            methods[key] = found;
            return found;
        }

        // Calls a method by name (any visibility, declared on the class or a base); false when there is none.
        internal static bool Invoke(object target, string method, object[] args)
        {
            if (args == null) args = new object[0];
            MethodInfo m = FindMethod(target.GetType(), method, args.Length);
            if (m == null) return false;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        // A lifecycle message: only MonoBehaviours get them; an exception is logged and the loop goes on.
        internal static void Message(Component c, string method)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null) return;
            MethodInfo m = FindMethod(b.GetType(), method, 0);
            if (m == null) return;
            try
            {
                IEnumerator routine = m.Invoke(b, null) as IEnumerator;
                // Any message method that returns an IEnumerator is started as a coroutine, Update
                // and Awake included; Unity allows this for Start but not for Awake or Update.
                if (routine != null) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e) { Log(e.InnerException); }
        }

        static void Log(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine(e);
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in GameObject.live)
                foreach (Component c in g.components)
                    if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.go.inScene && b.go.activeInHierarchy; }

        // ---- lifecycle ----

        internal static void Awaken(Component c)
        {
            c.awoken = true;
            Message(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed) Message(c, "OnEnable");
        }

        internal static void Join(GameObject root)
        {
            GameObject.live.AddRange(root.Tree(false));
            foreach (GameObject g in root.Tree(true))
                foreach (Component c in g.components.ToArray()) Awaken(c);
        }

        internal static void Activate(GameObject root)
        {
            foreach (GameObject g in root.Tree(true))
                foreach (Component c in g.components.ToArray())
                    if (!c.awoken) Awaken(c);
                    else if (c is Behaviour b && b.enabled) Message(c, "OnEnable");
        }

        internal static void Deactivate(GameObject root)
        {
            foreach (GameObject g in root.Tree(true))
                foreach (Component c in g.components.ToArray())
                    if (c.awoken && c is Behaviour b && b.enabled) Message(c, "OnDisable");
        }

        // ---- destroying ----

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t > 0f) delayedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else pendingDestroys.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject g = obj as GameObject;
            Component comp = obj as Component;
            if (g != null)
            {
                if (g.inScene)
                {
                    if (g.activeInHierarchy) Deactivate(g);
                    foreach (GameObject t in g.Tree(false))
                        foreach (Component c in t.components.ToArray())
                            if (c.awoken) Message(c, "OnDestroy");
                }
                Transform parent = g.transform.parent;
                if (parent != null) parent.children.Remove(g.transform);
                foreach (GameObject t in g.Tree(false)) Kill(t);
            }
            else if (comp != null)
            {
                if (comp is Transform) return;
                if (comp.go.inScene && comp.awoken)
                {
                    if (comp is Behaviour b && b.enabled && comp.go.activeInHierarchy) Message(comp, "OnDisable");
                    Message(comp, "OnDestroy");
                }
                comp.go.components.Remove(comp);
                comp.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            GameObject.live.Remove(g);
        }

        static void EndOfFrame()
        {
            foreach (var d in delayedDestroys.ToArray())
                if (d.Value <= Time.time + Epsilon) { delayedDestroys.Remove(d); pendingDestroys.Add(d.Key); }
            while (pendingDestroys.Count > 0)
            {
                Object o = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                foreach (GameObject g in Snapshot())
                    if (g.transform.parent == null && !g.dontDestroy) DestroyNow(g);
                Application.loadedLevelName = level;
            }
            Input.Clear();
            GUI.ClearFrame();
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, startFrame = frame };
            c.stack.Push(routine);
            Step(c);
            if (!c.done) routines.Add(c);
            return c;
        }

        // Runs the coroutine until it waits; a nested IEnumerator runs first, a Coroutine is waited for.
        static void Step(Coroutine c)
        {
            while (true)
            {
                if (c.resumeAt > Time.time + Epsilon) return;
                if (c.waitFor != null && !c.waitFor.done) return;
                c.resumeAt = 0f;
                c.waitFor = null;
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Log(ex); c.stack.Clear(); c.done = true; routines.Remove(c); return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; routines.Remove(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is WaitForSeconds w) { c.resumeAt = Time.time + w.seconds; return; }
                if (y is IEnumerator e) c.stack.Push(e);
                else if (y is Coroutine co) c.waitFor = co;
                else if (y is AsyncOperation) continue;
                else return;
            }
        }
    }
}
