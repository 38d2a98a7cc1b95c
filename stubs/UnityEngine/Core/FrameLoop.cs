// Stand-in for Unity's player loop, Time and coroutine machinery (Unity engine); FrameLoop is the stand-in's own driver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // One Step() is one frame: async operations that are due (scene loads/unloads, resource loads), animator
    // triggers set before this frame, Start of new behaviours, Update, coroutines, LateUpdate,
    // WaitForEndOfFrame coroutines, deferred Destroys, then Time advances by DeltaTime.
    public static partial class FrameLoop
    {
        public static float DeltaTime = 1f / 30f;
        public static int FrameCount;
        internal static float time, unscaledTime;
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
        internal static readonly List<(int frame, Action action)> pendingOps = new List<(int, Action)>();

        static bool inStep;
        // The frame being run, or between two Steps the one just run.
        internal static int CurrentFrame { get { return inStep ? FrameCount : FrameCount - 1; } }
        // Runs the action at the start of the next frame (the AsyncOperation stand-ins complete there).
        internal static void NextFrame(Action action) { pendingOps.Add((CurrentFrame + 1, action)); }

        static void Safe(Action a, Object ctx) { try { a(); } catch (Exception e) { Debug.LogException(e, ctx); } }

        // Raised at the start of each frame; kept across Reset (for hidden runners that must outlive a restart).
        internal static event Action FrameStarting;

        public static void Step()
        {
            inStep = true;
            FrameStarting?.Invoke();
            foreach (var op in pendingOps.Where(o => o.frame <= FrameCount).ToList()) { pendingOps.Remove(op); Safe(op.action, null); }
            Screen.DispatchDimensionsChange();
            foreach (var a in Animator.all.ToList()) if (a.isActiveAndEnabled) a.ApplyTriggers();

            var list = behaviours.Where(b => !b.m_Destroyed).ToList();
            foreach (var b in list)
                if (b.m_Running && !b.m_Started)
                {
                    b.m_Started = true;
                    if (LifecycleMethods.Call(b, "Start") is IEnumerator e && b is MonoBehaviour mb && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
                }
            foreach (var b in list) if (b.m_Running && b.m_Started) LifecycleMethods.Call(b, "Update");
            foreach (var c in coroutines.ToList()) if (!c.atEndOfFrame) c.Tick();
            foreach (var b in list) if (b.m_Running && b.m_Started) LifecycleMethods.Call(b, "LateUpdate");
            foreach (var c in coroutines.ToList()) if (c.atEndOfFrame) { c.atEndOfFrame = false; c.Tick(); }
            foreach (var d in pendingDestroys.Where(d => d.at <= time).ToList())
            {
                pendingDestroys.Remove(d);
                Safe(() => Object.DestroyImmediate(d.obj), null);
            }
            behaviours.RemoveAll(b => b.m_Destroyed);
            Animator.all.RemoveAll(a => a.m_Destroyed);
            FrameCount++;
            inStep = false;
            time += DeltaTime * Time.timeScale;
            unscaledTime += DeltaTime;
        }

        public static void Reset()
        {
            foreach (var g in GameObject.all.Where(g => g.transform.parent == null).ToList()) Safe(() => Object.DestroyImmediate(g), null);
            GameObject.all.Clear(); behaviours.Clear(); coroutines.Clear(); pendingDestroys.Clear(); pendingOps.Clear();
            Animator.all.Clear();
            SceneManager.ResetScenes();
            Resources.ResetRegistry();
            PlayerPrefs.ResetMemory();
            FrameCount = 0; time = unscaledTime = 0f; Time.timeScale = 1f;
        }
    }

    public static partial class Time
    {
        public static float timeScale = 1f;
        public static float time { get { return FrameLoop.time; } }
        /// <summary>
        /// A fixed step scaled by timeScale; Unity measures real frame time.
        /// </summary>
        public static float deltaTime { get { return FrameLoop.DeltaTime * timeScale; } }
        /// <summary>
        /// Advances by DeltaTime once per Step, so it stays still within a frame; Unity reads the
        /// real clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return FrameLoop.unscaledTime; } }
    }

    public partial class YieldInstruction { }
    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine: a stack of enumerators (nested IEnumerators run inline) and what it waits for.
    public sealed partial class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Func<bool> waiting;
        internal bool done, atEndOfFrame, ticking;
        readonly List<Coroutine> waiters = new List<Coroutine>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal void Stop()
        {
            if (done) return;
            done = true;
            FrameLoop.coroutines.Remove(this);
            foreach (var w in waiters.ToList()) w.Tick();
        }

        internal void Tick()
        {
            if (done || ticking) return;
            if (waiting != null) { if (waiting()) return; waiting = null; }
            ticking = true;
            try { Run(); } finally { ticking = false; }
            if (stack.Count == 0) Stop();
        }

        void Run()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, owner); stack.Clear(); return; }
                if (!moved) { stack.Pop(); continue; }
                int frame = FrameLoop.CurrentFrame;
                switch (top.Current)
                {
                    case WaitForSeconds w: float until = Time.time + w.seconds; waiting = () => Time.time < until; return;
                    case WaitForEndOfFrame _: atEndOfFrame = true; waiting = () => false; return;
                    case Coroutine c: if (c.done) continue; c.waiters.Add(this); waiting = () => !c.done; return;
                    case AsyncOperation op when !op.isDone: waiting = () => !op.isDone; return;
                    case IEnumerator e: stack.Push(e); continue;
                    default: waiting = () => FrameLoop.FrameCount <= frame; return;
                }
            }
        }
    }

    public partial class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        public bool isDone { get { return m_Done; } }
        /// <summary>
        /// Only 0 or 1; Unity reports fractional progress while loading.
        /// </summary>
        public float progress { get { return m_Done ? 1f : 0f; } }
        /// <summary>
        /// A handler added after Complete is never called here; Unity calls such a handler at once.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Complete() { m_Done = true; completed?.Invoke(this); }
    }

    public partial class ResourceRequest : AsyncOperation
    {
        internal Func<Object> load;
        Object m_Asset;
        internal void Finish() { if (!m_Done) { m_Asset = load(); Complete(); } }
        public Object asset { get { Finish(); return m_Asset; } }
    }
}
