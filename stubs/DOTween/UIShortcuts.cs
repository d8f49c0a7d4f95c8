// Stand-in for DOTween (DG.Tweening shortcuts on UI and sprite components): DOFade, DOText, DOVerticalNormalizedPos.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// DOText here drops the text already shown: the result is the first (int)(length × t)
    /// characters of endValue, so 2 of 10 at t 0.25. DOTween writes the new text over the old one.
    /// </summary>
    public static class ShortcutExtensionsUI
    {
        static TweenerCore<float> On(Component target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => ShortcutExtensions.On(target, getter, setter, endValue, duration);
        static Color WithAlpha(Color c, float a) => new Color(c.r, c.g, c.b, a);

        public static TweenerCore<float> DOFade(this CanvasGroup target, float endValue, float duration)
            => On(target, () => target.alpha, x => target.alpha = x, endValue, duration);
        public static TweenerCore<float> DOFade(this Graphic target, float endValue, float duration)
            => On(target, () => target.color.a, x => target.color = WithAlpha(target.color, x), endValue, duration);
        public static TweenerCore<float> DOFade(this SpriteRenderer target, float endValue, float duration)
            => On(target, () => target.color.a, x => target.color = WithAlpha(target.color, x), endValue, duration);
        public static TweenerCore<float> DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration)
            => On(target, () => target.verticalNormalizedPosition, x => target.verticalNormalizedPosition = x, endValue, duration);
        /// <summary>Types the text out: shows a growing start of endValue over the duration.</summary>
        public static TweenerCore<string> DOText(this Text target, string endValue, float duration)
            => ShortcutExtensions.On(target, () => target.text, x => target.text = x, endValue ?? "", duration,
                (a, b, t) => t >= 1f ? b : b.Substring(0, (int)(b.Length * t)));
    }
}
