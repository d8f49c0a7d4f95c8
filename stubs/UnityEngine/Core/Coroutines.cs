// Stand-in for the Unity engine (Coroutine, YieldInstructions, AsyncOperation, ResourceRequest): coroutines stepped by EngineLoop, waits that end as its clock advances.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_Method;
        internal bool m_Done;
        internal Exception m_Error;
        internal Action<Coroutine> m_Finished;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        object m_Wait;
        int m_Frame, m_Phase;
        float m_Until;
        Coroutine() { }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, Action<Coroutine> finished)
        {
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Finished = finished };
            c.m_Stack.Push(routine);
            EngineLoop.s_Coroutines.Add(c);
            c.Step();
            return c;
        }

        internal void Stop()
        {
            if (m_Done) return;
            m_Done = true;
            EngineLoop.s_Coroutines.Remove(this);
            m_Finished?.Invoke(this);
        }

        internal bool Ready(int phase)
        {
            if (m_Done || m_Phase != phase) return false;
            if (m_Owner != null && (m_Owner.m_Destroyed || !m_Owner.m_GameObject.activeInHierarchy)) { Stop(); return false; }
            switch (m_Wait)
            {
                case WaitForSeconds w: return Time.frameCount > m_Frame && Time.time >= m_Until;
                case Coroutine c: return c.m_Done;
                case AsyncOperation op: return op.isDone;
                case WaitForEndOfFrame _: case WaitForFixedUpdate _: return true;
                default: return Time.frameCount > m_Frame;
            }
        }

        internal void Step()
        {
            for (int guard = 0; guard < 100000; guard++)
            {
                if (m_Done) return;
                if (m_Stack.Count == 0) { Stop(); return; }
                var e = m_Stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex)
                {
                    m_Error = ex;
                    if (m_Finished == null) Debug.LogException(ex);
                    Stop();
                    return;
                }
                if (m_Done) return;
                if (!more) { m_Stack.Pop(); continue; }
                var y = e.Current;
                m_Wait = y;
                m_Frame = Time.frameCount;
                m_Phase = y is WaitForEndOfFrame ? 1 : y is WaitForFixedUpdate ? 2 : 0;
                if (y is WaitForSeconds w) m_Until = Time.time + w.m_Seconds;
                if (y is IEnumerator child && m_Stack.Count < 1000) { m_Stack.Push(child); continue; }
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction { internal readonly float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_End = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_End < 0) m_End = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < m_End) return true;
                m_End = -1;
                return false;
            }
        }
    }
    /// <summary>
    /// Unity's AsyncOperation also has progress, priority, allowSceneActivation and a public
    /// completed event. This stub exposes only isDone, and its continuations go through the
    /// internal OnDone.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> m_Work = () => true;
        Action m_Completed;
        internal AsyncOperation() { EngineLoop.s_Operations.Add(this); }
        public bool isDone { get; private set; }
        internal void OnDone(Action action) { if (isDone) action(); else m_Completed += action; }
        internal void Finish()
        {
            isDone = true;
            var c = m_Completed;
            m_Completed = null;
            c?.Invoke();
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest(Object asset) { this.asset = asset; }
        public Object asset { get; }
    }
}
