// Stand-in for DOTween (DG.Tweening shortcut and settings extensions): DOFade, DOMove, DOScale... and SetEase, OnComplete, Append...
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t;
        }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.AddAt(s.duration, t); return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.AddCallback(s.duration, callback); return s; }

        public static TweenerCore<Vector3> From(this TweenerCore<Vector3> t, float fromValue)
        {
            t.SetFrom(new Vector3(fromValue, fromValue, fromValue));
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
    }

    public static class ShortcutExtensions
    {
        internal static TweenerCore<T> On<T>(Component target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            var t = new TweenerCore<T>(getter, setter, endValue, duration, lerp);
            t.target = target;
            return t;
        }

        internal static TweenerCore<float> On(Component target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => On(target, getter, setter, endValue, duration, DOTween.Lerp);



        public static TweenerCore<Vector3> DOMove(this Transform target, Vector3 endValue, float duration)
            => On(target, () => target.position, x => target.position = x, endValue, duration, DOTween.Lerp);
        public static TweenerCore<float> DOLocalMoveY(this Transform target, float endValue, float duration)
            => On(target, () => target.localPosition.y,
                y => { var p = target.localPosition; target.localPosition = new Vector3(p.x, y, p.z); }, endValue, duration);
        public static TweenerCore<Vector3> DOScale(this Transform target, Vector3 endValue, float duration)
            => On(target, () => target.localScale, x => target.localScale = x, endValue, duration, DOTween.Lerp);
        public static TweenerCore<Vector3> DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static TweenerCore<Quaternion> DORotate(this Transform target, Vector3 endValue, float duration)
            => On(target, () => target.rotation, x => target.rotation = x, Quaternion.Euler(endValue), duration, DOTween.Lerp);
        public static TweenerCore<Quaternion> DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
            => On(target, () => target.localRotation, x => target.localRotation = x, endValue, duration, DOTween.Lerp);
        /// <summary>Turns the local rotation; FastBeyond360 moves the Euler angles the whole way instead of the shortest.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // Only FastBeyond360 is handled differently here. WorldAxisAdd and LocalAxisAdd rotate
            // to endValue as an absolute angle, like Fast, while DOTween adds endValue to the
            // current rotation in those two modes.
            if (mode != RotateMode.FastBeyond360)
                return On(target, () => target.localRotation, x => target.localRotation = x, Quaternion.Euler(endValue), duration, DOTween.Lerp);
            return On(target, () => target.localEulerAngles, x => target.localEulerAngles = x, endValue, duration, DOTween.Lerp);
        }

        /// <summary>Shakes the position around where it starts, fading the shake out, and ends where it started.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            // randomness is ignored in this stub; DOTween uses it to vary the direction of the
            // shake. Here each step's offset is drawn per axis within plus or minus strength, and
            // it shrinks linearly when fadeOut is on. With vibrato 10 and duration 0.5 there are 5
            // steps, the fifth scaled by 0.2. offsets[5] stays zero, so the last segment eases
            // back to the start.
            var rnd = new System.Random();
            int steps = Math.Max(1, (int)(vibrato * duration));
            var offsets = new Vector3[steps + 1];
            for (int i = 0; i < steps; i++)
            {
                float k = fadeOut ? 1f - (float)i / steps : 1f;
                offsets[i] = new Vector3(strength.x * k * (float)(rnd.NextDouble() * 2 - 1),
                    strength.y * k * (float)(rnd.NextDouble() * 2 - 1), strength.z * k * (float)(rnd.NextDouble() * 2 - 1));
            }
            return On(target, () => target.localPosition, x => target.localPosition = x, default(Vector3), duration,
                (start, _, t) =>
                {
                    if (t >= 1f) return start;
                    float f = t * steps; int i = (int)f;
                    var o = DOTween.Lerp(offsets[i], offsets[i + 1], f - i);
                    if (snapping) o = new Vector3((float)Math.Round(o.x), (float)Math.Round(o.y), (float)Math.Round(o.z));
                    return start + o;
                });
        }

        public static TweenerCore<Vector2> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
            => On(target, () => target.sizeDelta, x => target.sizeDelta = x, endValue, duration, DOTween.Lerp);



        /// <summary>Kills every tween whose target is this component.</summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.KillTarget(target, complete);
    }
}
