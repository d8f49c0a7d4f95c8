// Stand-in for DOTween (DG.Tweening.Tween, Tweener, Sequence, DOTween): tweens that run over the engine clock.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A tweener that moves one value from its start (read when it starts) to an end value.</summary>
    public sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> _getter;
        readonly DOSetter<T> _setter;
        readonly Func<T, T, float, T> _lerp;
        internal T startValue, endValue;
        internal bool hasFrom;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            _getter = getter; _setter = setter; this.endValue = endValue; this.duration = duration; _lerp = lerp;
        }

        /// <summary>Sets the start value now and moves the target there at once.</summary>
        internal void SetFrom(T from) { startValue = from; hasFrom = true; _setter(from); }

        protected override void Startup() { if (!hasFrom) startValue = _getter(); }
        protected override void Apply(float eased) => _setter(_lerp(startValue, endValue, eased));
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, OutQuad, OutBounce }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    /// <summary>Base of every tween: time, loops, ease, callbacks and its life (active until killed).</summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool active = true, playing = true, started, completed;
        internal Sequence parent;
        float _elapsed;
        TaskCompletionSource<bool> _done;

        protected Tween() { DOTween.Add(this); }

        protected virtual void Startup() { }
        protected abstract void Apply(float eased);

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Moves the tween to the given time from its start and applies the value there.</summary>
        internal void GoTo(float time)
        {
            if (!active) return;
            if (target is UnityEngine.Object o && o == null) { Kill(); return; }
            if (!started) { started = true; Startup(); }
            _elapsed = Math.Min(time, FullDuration);
            float t;
            int loop = 0;
            if (duration <= 0f) t = 1f;
            else
            {
                loop = (int)(_elapsed / duration);
                t = _elapsed / duration - loop;
                if (_elapsed >= FullDuration) { loop = loops - 1; t = 1f; }
            }
            // Incremental is played like Restart here, with each loop running again from the start
            // value. DOTween instead adds the start-to-end change once more for every loop.
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            try { Apply(DOTween.Evaluate(ease, t)); }
            catch (Exception) { Kill(); return; }
            if (_elapsed >= FullDuration && !completed)
            {
                completed = true;
                try { onComplete?.Invoke(); }
                catch (Exception e) { UnityEngine.Debug.LogException(e); }
                _done?.TrySetResult(true);
                if (parent == null) Kill();
            }
        }

        internal void Step(float dt) { if (active && playing && !completed) GoTo(_elapsed + dt); }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete && !completed && loops >= 0) GoTo(FullDuration);
            if (!active) return;
            active = false;
            DOTween.Remove(this);
            if (this is Sequence s) foreach (var c in s.children) if (c.tween != null) c.tween.Kill();
            _done?.TrySetResult(true);
            _done = null;
        }

        public Task AsyncWaitForCompletion()
        {
            if (!active || completed) return Task.CompletedTask;
            _done ??= new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            return _done.Task;
        }
    }

    public abstract class Tweener : Tween { }

    /// <summary>Plays tweens and callbacks one after another on one timeline.</summary>
    public sealed class Sequence : Tween
    {
        internal struct Item { public float at; public Tween tween; public TweenCallback callback; public bool fired; }
        internal readonly List<Item> children = new List<Item>();
        float _pos;

        internal Sequence() { ease = Ease.Linear; }

        internal void AddAt(float at, Tween t)
        {
            DOTween.Remove(t);
            t.parent = this;
            t.playing = false;
            children.Add(new Item { at = at, tween = t });
            duration = Math.Max(duration, at + t.FullDuration);
        }

        internal void AddCallback(float at, TweenCallback cb) => children.Add(new Item { at = at, callback = cb });

        protected override void Apply(float eased)
        {
            _pos = eased * duration;
            for (int i = 0; i < children.Count; i++)
            {
                var c = children[i];
                if (_pos < c.at) continue;
                // In this stub, nested tweens and callbacks play only in a sequence's first loop.
                // completed and fired are never reset, so later loops leave the nested tweens at
                // their end values and never fire the callbacks again. DOTween replays a
                // sequence's contents on every loop.
                if (c.tween != null) { if (!c.tween.completed) c.tween.GoTo(_pos - c.at); }
                else if (!c.fired) { c.fired = true; children[i] = c; c.callback?.Invoke(); }
            }
        }
    }

    /// <summary>The tween manager: creates tweens and advances every active one once a frame.</summary>
    public static class DOTween
    {
        static readonly List<Tween> s_tweens = new List<Tween>();
        static bool s_hooked;

        internal static void Add(Tween t)
        {
            if (!s_hooked) { s_hooked = true; UnityEngine.EngineLoop.Updating += Update; }
            s_tweens.Add(t);
        }

        internal static void Remove(Tween t) => s_tweens.Remove(t);

        static void Update()
        {
            // Every tween advances by the scaled Time.deltaTime here. DOTween's own timeScale and
            // its unscaled or fixed update options are not applied.
            float dt = UnityEngine.Time.deltaTime;
            foreach (var t in s_tweens.ToArray()) t.Step(dt);
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return -t * (t - 2f);
            }
        }

        public static Sequence Sequence() => new Sequence();

        internal static void PlayTarget(object target)
        {
            foreach (var t in s_tweens) if (t.target == target) t.playing = true;
        }

        internal static int KillTarget(object target, bool complete)
        {
            int n = 0;
            foreach (var t in s_tweens.ToArray())
                if (t.target == target) { t.Kill(complete); n++; }
            return n;
        }

        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);

        public static TweenerCore<UnityEngine.Vector2> To(DOGetter<UnityEngine.Vector2> getter, DOSetter<UnityEngine.Vector2> setter, UnityEngine.Vector2 endValue, float duration)
            => new TweenerCore<UnityEngine.Vector2>(getter, setter, endValue, duration, Lerp);

        public static TweenerCore<UnityEngine.Vector3> To(DOGetter<UnityEngine.Vector3> getter, DOSetter<UnityEngine.Vector3> setter, UnityEngine.Vector3 endValue, float duration)
            => new TweenerCore<UnityEngine.Vector3>(getter, setter, endValue, duration, Lerp);

        public static TweenerCore<UnityEngine.Color> To(DOGetter<UnityEngine.Color> getter, DOSetter<UnityEngine.Color> setter, UnityEngine.Color endValue, float duration)
            => new TweenerCore<UnityEngine.Color>(getter, setter, endValue, duration, Lerp);

        internal static float Lerp(float a, float b, float t) => a + (b - a) * t;
        internal static UnityEngine.Vector2 Lerp(UnityEngine.Vector2 a, UnityEngine.Vector2 b, float t)
            => new UnityEngine.Vector2(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t));
        internal static UnityEngine.Vector3 Lerp(UnityEngine.Vector3 a, UnityEngine.Vector3 b, float t)
            => new UnityEngine.Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
        internal static UnityEngine.Quaternion Lerp(UnityEngine.Quaternion a, UnityEngine.Quaternion b, float t)
        {
            float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, s = d < 0 ? -1f : 1f;
            float x = Lerp(a.x, s * b.x, t), y = Lerp(a.y, s * b.y, t), z = Lerp(a.z, s * b.z, t), w = Lerp(a.w, s * b.w, t);
            float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
            return new UnityEngine.Quaternion(x / n, y / n, z / n, w / n);
        }
        internal static UnityEngine.Color Lerp(UnityEngine.Color a, UnityEngine.Color b, float t)
            => new UnityEngine.Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
    }
}
