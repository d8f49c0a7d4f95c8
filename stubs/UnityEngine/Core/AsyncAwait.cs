// Stand-in for AsyncAwaitUtil (IEnumeratorAwaitExtensions, WaitForUpdate): awaiting YieldInstructions, IEnumerators, AsyncOperations and processes on the engine loop.
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Object = UnityEngine.Object;

public class WaitForUpdate : CustomYieldInstruction
{
    public override bool keepWaiting => false;
}

namespace UnityEngine
{
    public static class Awaiters
    {
        /// <summary>Resumes on the next frame's update.</summary>
        public static WaitForUpdate NextFrame() => new WaitForUpdate();
    }
}

public static class IEnumeratorAwaitExtensions
{
    public static SimpleCoroutineAwaiter GetAwaiter(this WaitForSeconds instruction) => Wait(instruction);
    public static SimpleCoroutineAwaiter GetAwaiter(this WaitForEndOfFrame instruction) => Wait(instruction);
    public static SimpleCoroutineAwaiter GetAwaiter(this WaitForFixedUpdate instruction) => Wait(instruction);
    public static SimpleCoroutineAwaiter GetAwaiter(this IEnumerator coroutine) => Run(coroutine);
    public static SimpleCoroutineAwaiter GetAwaiter(this AsyncOperation operation)
    {
        var awaiter = new SimpleCoroutineAwaiter();
        EngineLoop.OnLoop(() => operation.OnDone(() => awaiter.Complete(null)));
        return awaiter;
    }
    public static SimpleCoroutineAwaiter<Object> GetAwaiter(this ResourceRequest request)
    {
        var awaiter = new SimpleCoroutineAwaiter<Object>();
        EngineLoop.OnLoop(() => request.OnDone(() => awaiter.Complete(request.asset, null)));
        return awaiter;
    }

    public static SimpleCoroutineAwaiter<int> GetAwaiter(this Process process)
    {
        var awaiter = new SimpleCoroutineAwaiter<int>();
        process.EnableRaisingEvents = true;
        process.Exited += (_, __) => EngineLoop.OnLoop(() => awaiter.Complete(process.ExitCode, null));
        if (process.HasExited) awaiter.Complete(process.ExitCode, null);
        return awaiter;
    }

    static IEnumerator Once(object instruction) { yield return instruction; }
    static SimpleCoroutineAwaiter Wait(object instruction) => Run(Once(instruction));
    static SimpleCoroutineAwaiter Run(IEnumerator routine)
    {
        var awaiter = new SimpleCoroutineAwaiter();
        EngineLoop.OnLoop(() =>
        {
            Coroutine.Start(null, routine, c => awaiter.Complete(c.m_Error));
        });
        return awaiter;
    }

    public class SimpleCoroutineAwaiter<T> : INotifyCompletion
    {
        bool m_Done;
        Exception m_Error;
        T m_Result;
        Action m_Continuation;
        public bool IsCompleted => m_Done;
        public T GetResult()
        {
            if (m_Error != null) ExceptionDispatchInfo.Capture(m_Error).Throw();
            return m_Result;
        }
        public void OnCompleted(Action continuation)
        {
            if (m_Done) continuation();
            else m_Continuation += continuation;
        }
        public SimpleCoroutineAwaiter<T> GetAwaiter() => this;
        internal void Complete(T result, Exception error)
        {
            if (m_Done) return;
            m_Result = result;
            m_Error = error;
            m_Done = true;
            var c = m_Continuation;
            m_Continuation = null;
            c?.Invoke();
        }
    }

    public class SimpleCoroutineAwaiter : INotifyCompletion
    {
        readonly SimpleCoroutineAwaiter<object> m_Inner = new SimpleCoroutineAwaiter<object>();
        public bool IsCompleted => m_Inner.IsCompleted;
        public void GetResult() => m_Inner.GetResult();
        public void OnCompleted(Action continuation) => m_Inner.OnCompleted(continuation);
        public SimpleCoroutineAwaiter GetAwaiter() => this;
        internal void Complete(Exception error) => m_Inner.Complete(null, error);
    }
}
