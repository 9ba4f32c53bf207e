// Stand-in for the engine's player loop, as the host drives it: the scene's objects, the
// lifecycle (Awake, Start, FixedUpdate at a 0.02 s step with physics, Update, coroutines,
// LateUpdate, OnGUI), Destroy at the end of the frame, and scene loading through the host's
// scene builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags AnyInstance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int assetDepth;
        internal static int cloning;
        static bool loading;
        static string pendingScene;
        static double fixedAccumulator;

        /// <summary>Length of one host frame in seconds.</summary>
        public static float FrameTime = 1f / 60f;
        public static int FrameCount { get; private set; }
        public static string CurrentScene { get; private set; }
        /// <summary>Errors the scripts raised; the engine logs them and goes on, as the engine does.</summary>
        public static readonly List<string> Errors = new List<string>();

        /// <summary>True while a prefab is being built: objects made then are assets, outside the scene.</summary>
        public static bool BuildingAsset { get { return assetDepth > 0; } }

        public static GameObject Asset(Func<GameObject> build)
        {
            assetDepth++;
            try { return build(); }
            finally { assetDepth--; }
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        /// <summary>Raised when a scene has been built, with its name.</summary>
        public static event Action<string> SceneLoaded;

        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

        /// <summary>The first active scene object with this name, else the first inactive one.</summary>
        public static GameObject Find(string name)
        {
            // Unity's GameObject.Find returns only active objects and gives null where this code
            // falls back to an inactive one.
            return Objects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
        }

        /// <summary>Drops every scene object and builds the named scene at once.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            // Unity's SceneManager.LoadScene finishes in the next frame, while this call drops the
            // old scene and builds the new one before it returns.
            DropScene();
            CurrentScene = name;
            loading = true;
            try { build(); }
            finally { loading = false; }
            // SceneLoaded is raised before any behaviour of the new scene has run Awake. Unity
            // raises sceneLoaded after Awake and OnEnable.
            SceneLoaded?.Invoke(name);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.go.activeInHierarchy) Awaken(mb);
        }

        static void DropScene()
        {
            foreach (GameObject g in objects) Kill(g);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Physics.Clear();
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Clears the scene and every pending request, for a fresh start.</summary>
        public static void Reset()
        {
            DropScene();
            Errors.Clear();
            pendingScene = null;
            CurrentScene = null;
            fixedAccumulator = 0;
            Time.Reset();
            Input.Reset();
        }

        /// <summary>Runs frames for this many seconds of unscaled host time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            Input.BeginFrame();
            float dt = FrameTime * Time.timeScale;
            Time.now += dt;
            Time.realtimeNow += FrameTime;
            RunStarts();
            fixedAccumulator += dt;
            // No cap limits how many fixed steps one frame runs, so a large timeScale runs them
            // all. Unity stops catching up at its maximum allowed timestep.
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-7)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Call("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            RunStarts();
            Call("Update");
            RunCoroutines();
            Call("LateUpdate");
            // OnGUI runs once per frame here. Unity calls it once per GUI event, which is at least
            // a layout pass and a repaint pass each frame.
            Call("OnGUI");
            GUILayout.EndFrame();
            EndOfFrame();
            FrameCount++;
            Input.EndFrame();
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in queue)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject g)
                    {
                        if (g.tr.parentT != null) g.tr.parentT.children.Remove(g.tr);
                        Kill(g);
                    }
                    else if (o is Component c && !(c is Transform))
                    {
                        c.go.components.Remove(c);
                        KillComponent(c);
                    }
                }
            }
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done);
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                LoadScene(next);
            }
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components) KillComponent(c);
            foreach (Transform child in g.tr.children) Kill(child.go);
        }

        static void KillComponent(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) foreach (Coroutine co in mb.coroutines) co.done = true;
        }

        internal static void QueueDestroy(Object o)
        {
            // Destroy on an asset marks it destroyed at once. Unity refuses to destroy assets
            // through Destroy and logs an error instead.
            if (o is GameObject g && g.isAsset || o is Component c && c.go.isAsset)
            {
                o.destroyed = true;
                return;
            }
            o.destroyQueued = true;
            destroyQueue.Add(o);
        }

        internal static void Register(GameObject g) { objects.Add(g); }

        internal static void ComponentAdded(Component c)
        {
            if (c.go.isAsset) return;
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            Physics.ComponentAdded(c);
            if (!loading && cloning == 0 && c.go.activeInHierarchy) Awaken(c);
        }

        internal static void ActivationChanged(GameObject g)
        {
            if (g.isAsset || loading) return;
            bool active = g.activeInHierarchy;
            foreach (MonoBehaviour mb in g.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (active && mb.go.activeInHierarchy) Awaken(mb);
                else if (!active) foreach (Coroutine co in mb.coroutines) co.done = true;
            }
        }

        internal static void Cloned(GameObject copy)
        {
            if (copy.isAsset || loading) return;
            foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>())
                if (!mb.destroyed && mb.go.activeInHierarchy) Awaken(mb);
        }

        internal static void Enabled(Behaviour b) { if (!loading && !b.go.isAsset) Awaken(b); }

        /// <summary>
        /// Awaken sends only Awake. Unity also sends OnEnable to an enabled behaviour when it wakes
        /// or is enabled.
        /// </summary>
        static void Awaken(Component c)
        {
            if (c is MonoBehaviour mb && !mb.awoken)
            {
                mb.awoken = true;
                Invoke(mb, "Awake", null);
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled && !Pending(mb))
                {
                    mb.started = true;
                    Invoke(mb, "Start", null);
                }
            }
        }

        static void Call(string method)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && mb.isActiveAndEnabled && !Pending(mb)) Invoke(mb, method, null);
        }

        /// <summary>Destroyed at the end of this frame: the engine calls it no more.</summary>
        static bool Pending(Component c) { return c.destroyQueued || c.go.destroyQueued; }

        static MethodInfo Find(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            methods[(type, name, parameters)] = m;
            return m;
        }

        /// <summary>Calls a message method on a behaviour; scripts' errors are logged, not thrown.</summary>
        internal static bool Invoke(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Find(mb.GetType(), name, arg == null ? 0 : 1);
            if (m == null) return false;
            if (mb.handlers == null) mb.handlers = new Dictionary<string, Delegate>();
            try
            {
                if (arg == null)
                {
                    if (!mb.handlers.TryGetValue(name, out Delegate d))
                        mb.handlers[name] = d = m.ReturnType == typeof(void) ? m.CreateDelegate(typeof(Action), mb) : null;
                    if (d != null) ((Action)d)();
                    else if (m.Invoke(mb, null) is IEnumerator routine) mb.StartCoroutine(routine);
                }
                else m.Invoke(mb, new[] { arg });
            }
            catch (Exception e)
            {
                ReportError(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e);
            }
            return true;
        }

        /// <summary>Sends a message by method name, with or without its one argument.</summary>
        internal static bool CallByName(MonoBehaviour mb, string name, object value)
        {
            if (!mb.go.activeInHierarchy) return true;
            if (value != null && Find(mb.GetType(), name, 1) != null) return Invoke(mb, name, value);
            if (Find(mb.GetType(), name, 0) != null) return Invoke(mb, name, null);
            MethodInfo one = Find(mb.GetType(), name, 1);
            if (one == null) return false;
            try { one.Invoke(mb, new object[] { value }); }
            catch (TargetInvocationException e) { ReportError(e.InnerException); }
            return true;
        }

        internal static void ReportError(Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine { methodName = name };
            if (routine == null) { co.done = true; return co; }
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            co.stack.Push(routine);
            owner.coroutines.Add(co);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.waitingOn != null)
                {
                    if (!co.waitingOn.done) continue;
                    co.waitingOn = null;
                }
                else if (FrameCount <= co.yieldFrame || Time.now < co.resumeAt - 1e-6 || Time.realtimeNow < co.resumeAtRealtime - 1e-6) continue;
                Step(co);
            }
        }

        static void Step(Coroutine co)
        {
            try
            {
                while (!co.done && co.stack.Count > 0)
                {
                    IEnumerator top = co.stack.Peek();
                    if (!top.MoveNext())
                    {
                        co.stack.Pop();
                        continue;
                    }
                    object y = top.Current;
                    if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                    co.yieldFrame = FrameCount;
                    co.resumeAt = co.resumeAtRealtime = 0;
                    if (y is WaitForSeconds w) co.resumeAt = Time.now + w.seconds;
                    else if (y is WaitForSecondsRealtime r) co.resumeAtRealtime = Time.realtimeNow + r.seconds;
                    else if (y is Coroutine other) co.waitingOn = other;
                    return;
                }
            }
            catch (Exception e) { ReportError(e); }
            co.done = true;
        }
    }
}
