// Stand-in for UniTask (Cysharp.Threading.Tasks.UniTask): an awaitable over Task; Delay counts the engine clock's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Cysharp.Threading.Tasks
{
    /// <summary>
    /// Backed by a Task, so it can be awaited more than once, which UniTask forbids.
    /// </summary>
    public readonly struct UniTask
    {
        readonly Task _task;

        public UniTask(Task task) { _task = task; }

        public Task AsTask() => _task ?? Task.CompletedTask;
        public TaskAwaiter GetAwaiter() => AsTask().GetAwaiter();

        public static UniTask Create(Func<Task> factory) => new UniTask(factory());

        public static UniTask WhenAll(IEnumerable<UniTask> tasks) => new UniTask(Task.WhenAll(tasks.Select(t => t.AsTask())));

        /// <summary>Completes once the engine clock (scaled time, as Unity's default) has run the given milliseconds.</summary>
        public static UniTask Delay(int millisecondsDelay)
        {
            var w = new Waiter { left = millisecondsDelay / 1000f };
            if (w.left <= 0f) return new UniTask(Task.CompletedTask);
            if (!s_hooked) { s_hooked = true; UnityEngine.EngineLoop.Updating += Update; }
            s_waiters.Add(w);
            return new UniTask(w.done.Task);
        }

        sealed class Waiter
        {
            public float left;
            public readonly TaskCompletionSource<bool> done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        }

        static readonly List<Waiter> s_waiters = new List<Waiter>();
        static bool s_hooked;

        static void Update()
        {
            float dt = UnityEngine.Time.deltaTime;
            foreach (var w in s_waiters.ToArray())
            {
                w.left -= dt;
                if (w.left > 0f) continue;
                s_waiters.Remove(w);
                w.done.TrySetResult(true);
            }
        }
    }
}
