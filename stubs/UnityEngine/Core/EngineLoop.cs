// Stand-in for the Unity engine's player loop (UnityEngine.EngineLoop): each Frame advances Time and runs Start, Update, coroutines, LateUpdate, posted async continuations and the frame's destroys, as the player's main thread does.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float time)> s_Destroys = new List<(Object, float)>();
        internal static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
        static LoopContext s_Context;
        static Thread s_Thread;
        static float s_FixedDebt;

        /// <summary>The async void methods (such as an async Start) that have begun on the loop and not yet ended or failed.</summary>
        public static int PendingAsyncVoid => s_Context == null ? 0 : s_Context.m_Pending;

        /// <summary>No async void work, posted continuation or loading operation is waiting.</summary>
        public static bool Idle => PendingAsyncVoid == 0 && s_Operations.Count == 0 && (s_Context == null || s_Context.m_Queue.IsEmpty);

        /// <summary>Raised once a frame, after Update and the coroutines, before LateUpdate.</summary>
        public static event Action Updating;

        internal static GameObject[] Roots() => s_Roots.ToArray();

        /// <summary>Makes the calling thread the loop's thread: async continuations posted there run inside Frame.</summary>
        public static void Install()
        {
            RunInitializers();
            if (s_Context == null) { s_Context = new LoopContext(); Application.quitting += SendApplicationQuit; }
            s_Thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(s_Context);
        }

        static ConcurrentQueue<Assembly> s_NewAssemblies;
        static readonly RuntimeInitializeLoadType[] s_InitOrder = { RuntimeInitializeLoadType.SubsystemRegistration, RuntimeInitializeLoadType.AfterAssembliesLoaded,
            RuntimeInitializeLoadType.BeforeSplashScreen, RuntimeInitializeLoadType.BeforeSceneLoad, RuntimeInitializeLoadType.AfterSceneLoad };

        /// <summary>Calls the [RuntimeInitializeOnLoadMethod] methods of each assembly that uses the engine, once, as the player does at start.</summary>
        internal static void RunInitializers()
        {
            if (s_NewAssemblies == null)
            {
                s_NewAssemblies = new ConcurrentQueue<Assembly>();
                AppDomain.CurrentDomain.AssemblyLoad += (_, e) => s_NewAssemblies.Enqueue(e.LoadedAssembly);
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) s_NewAssemblies.Enqueue(a);
            }
            while (s_NewAssemblies.TryDequeue(out var a))
            {
                if (Array.FindIndex(a.GetReferencedAssemblies(), n => n.Name == typeof(Object).Assembly.GetName().Name) < 0) continue;
                var found = new List<(MethodInfo, RuntimeInitializeLoadType)>();
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (var t in types)
                    try
                    {
                        foreach (var m in t?.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) ?? new MethodInfo[0])
                            if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() is RuntimeInitializeOnLoadMethodAttribute at && m.GetParameters().Length == 0 && !m.ContainsGenericParameters)
                                found.Add((m, at.loadType));
                    }
                    catch (Exception) { }
                // All stages run in order within one assembly before the next assembly is
                // dequeued. So one assembly's AfterSceneLoad methods can run before another
                // assembly's SubsystemRegistration ones, whereas Unity runs each stage for all
                // assemblies before moving to the next stage.
                foreach (var stage in s_InitOrder)
                    foreach (var (m, when) in found)
                        if (when == stage)
                            try { m.Invoke(null, null); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }

        /// <summary>The first thread to create a GameObject becomes the loop's thread if nothing was installed yet, as Unity's main thread is.</summary>
        internal static void InstallIfNone()
        {
            if (s_Context == null && SynchronizationContext.Current == null) Install();
            else RunInitializers();
        }

        internal static void OnLoop(Action action)
        {
            if (s_Context != null && Thread.CurrentThread != s_Thread) s_Context.Post(_ => action(), null);
            else action();
        }

        public static void Frame(float deltaTime = 1f / 60f)
        {
            Install();
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            // The given step is used as it is, only scaled by timeScale, with no cap. Unity limits
            // Time.deltaTime to Time.maximumDeltaTime.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (var op in s_Operations.ToArray()) if (op.m_Work()) { s_Operations.Remove(op); op.Finish(); }

            s_FixedDebt += Time.deltaTime;
            // At most 10 fixed steps run in a frame, and any debt still above one step is then
            // dropped; Unity bounds this catch-up by Time.maximumDeltaTime rather than by a step
            // count. Example: with fixedDeltaTime 0.02 and a 0.5 s frame at timeScale 1, 10 steps
            // take 0.2, and the 0.3 left is above 0.02, so it is reset to 0.
            for (int steps = 0; s_FixedDebt >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0 && steps < 10; steps++)
            {
                s_FixedDebt -= Time.fixedDeltaTime;
                Each("FixedUpdate");
                Resume(2);
            }
            if (s_FixedDebt > Time.fixedDeltaTime) s_FixedDebt = 0;

            // Start is sent here, after this frame's FixedUpdate steps, and Each skips behaviours
            // that are not yet started. So a new behaviour misses the fixed steps of its first
            // frame, whereas Unity's execution order calls Start ahead of that frame's
            // FixedUpdate.
            foreach (var mb in s_Behaviours.ToArray())
                if (!mb.m_Started && mb.isActiveAndEnabled)
                {
                    mb.m_Started = true;
                    if (Lifecycle.Send(mb, "Start") is IEnumerator routine && mb.isActiveAndEnabled) Coroutine.Start(mb, routine, null);
                }
            Each("Update");
            Resume(0);
            foreach (var handler in Updating?.GetInvocationList() ?? new Delegate[0])
                try { ((Action)handler)(); } catch (Exception e) { Debug.LogException(e); }
            Each("LateUpdate");
            s_Context.RunPending();
            Resume(1);

            foreach (var d in s_Destroys.ToArray())
                if (d.time <= Time.time) { s_Destroys.Remove(d); Lifecycle.DestroyNow(d.obj); }
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
        }

        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            Install();
            for (int i = 0; i < maxFrames; i++)
            {
                if (done()) return true;
                Frame();
            }
            return done();
        }

        static void Each(string message)
        {
            foreach (var mb in s_Behaviours.ToArray())
                if (mb.m_Started && mb.isActiveAndEnabled) Lifecycle.Send(mb, message);
        }

        static void Resume(int phase)
        {
            foreach (var c in s_Coroutines.ToArray()) if (c.Ready(phase)) c.Step();
        }

        static void SendApplicationQuit()
        {
            foreach (var mb in s_Behaviours.ToArray()) if (!mb.m_Destroyed) Lifecycle.Send(mb, "OnApplicationQuit");
        }

        sealed class LoopContext : SynchronizationContext
        {
            internal readonly ConcurrentQueue<(SendOrPostCallback, object)> m_Queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) => m_Queue.Enqueue((d, state));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == s_Thread) { d(state); return; }
                using var done = new ManualResetEventSlim();
                Post(_ => { try { d(state); } finally { done.Set(); } }, null);
                done.Wait();
            }
            public override SynchronizationContext CreateCopy() => this;
            internal int m_Pending;
            public override void OperationStarted() => Interlocked.Increment(ref m_Pending);
            public override void OperationCompleted() => Interlocked.Decrement(ref m_Pending);
            internal void RunPending()
            {
                for (int n = m_Queue.Count; n > 0 && m_Queue.TryDequeue(out var item); n--)
                {
                    try { item.Item1(item.Item2); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }
    }

    /// <summary>Unity's messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy...), found by name as Unity does.</summary>
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return s_Methods[(type, name)] = m;
        }

        internal static object Send(Object target, string name)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(target, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        internal static void Awaken(Component c)
        {
            if (c.m_Awoken || c.m_Destroyed) return;
            c.m_Awoken = true;
            if (c is MonoBehaviour mb) { EngineLoop.s_Behaviours.Add(mb); Send(mb, "Awake"); }
            if (c is Behaviour b && b.m_Enabled && !b.m_Destroyed && b.m_GameObject.activeInHierarchy) SetLive(b, true);
        }

        internal static void SetLive(Behaviour b, bool live)
        {
            if (b.m_Live == live) return;
            b.m_Live = live;
            if (b is MonoBehaviour) Send(b, live ? "OnEnable" : "OnDisable");
        }

        internal static void ActivityChanged(GameObject go, bool active)
        {
            if (active && !go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed) continue;
                if (active)
                {
                    if (!go.activeInHierarchy) return;
                    Awaken(c);
                    if (c is Behaviour b && b.m_Enabled && !b.m_Destroyed && go.activeInHierarchy) SetLive(b, true);
                }
                else
                {
                    if (c is Behaviour b) SetLive(b, false);
                    if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                }
            }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf && !child.m_Destroyed) ActivityChanged(child.m_GameObject, active);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.m_Destroyed) return;
            switch (o)
            {
                case GameObject go:
                    if (go.activeInHierarchy) ActivityChanged(go, false);
                    DestroyTree(go);
                    var parent = go.m_Transform.m_Parent;
                    if (parent != null) parent.m_Children.Remove(go.m_Transform);
                    else EngineLoop.s_Roots.Remove(go);
                    break;
                case Transform t:
                    Debug.LogError("Can't destroy Transform component of '" + t.name + "'. Destroy the game object instead.");
                    break;
                case Component c:
                    DestroyComponent(c);
                    c.m_GameObject.m_Components.Remove(c);
                    break;
                default:
                    if (o is ScriptableObject) { Send(o, "OnDisable"); Send(o, "OnDestroy"); }
                    o.m_Destroyed = true;
                    break;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray()) DestroyComponent(c);
            foreach (var child in go.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            go.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is Behaviour b) SetLive(b, false);
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                if (c.m_Awoken) Send(c, "OnDestroy");
            }
            c.m_Destroyed = true;
        }
    }
}
