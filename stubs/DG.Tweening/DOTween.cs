// Stand-ins for DOTween's entry points and extension methods (DG.Tweening is not served by a
// registry).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var tween = new TweenerCore<float>(null, () => 0, _ => { }, 0, delay, (a, b, t) => 0);
            tween.onComplete = callback;
            tween.unscaled = ignoreTimeScale;
            return tween;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnStart<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onStart = action;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        /// <summary>
        /// True runs the tween on unscaled time.
        /// </summary>
        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
        {
            tween.unscaled = isIndependentUpdate;
            return tween;
        }

        public static T From<T>(this T tweener) where T : Tweener
        {
            tweener.SetFrom();
            return tweener;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween, completing it first when asked; a null tween is let be.
        /// </summary>
        public static void Kill(this Tween tween, bool complete = false)
        {
            // A tween inside a Sequence is accepted here too: it is marked killed, but the
            // sequence still moves it unless it was completed here. DOTween instead refuses to
            // control a tween nested in a sequence.
            if (tween == null || tween.killed) return;
            if (complete) tween.Goto(tween.duration);
            tween.killed = true;
            TweenManager.Remove(tween);
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Every tween here moves linearly between its values, while DOTween's own default ease is
        /// OutQuad, so the start and end times match but the values in between differ.
        /// </summary>
        private static float Lerp(float a, float b, float t) => a + (b - a) * t;

        private static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            new TweenerCore<float>(target, () => target.color.a, a =>
            {
                var c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, Lerp);

        public static Tweener DOFade(this AudioSource target, float endValue, float duration) =>
            new TweenerCore<float>(target, () => target.volume, v => target.volume = v, endValue, duration, Lerp);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            new TweenerCore<Vector3>(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp);

        public static Tweener DOScaleX(this Transform target, float endValue, float duration) =>
            new TweenerCore<float>(target, () => target.localScale.x,
                x => target.localScale = new Vector3(x, target.localScale.y, target.localScale.z), endValue, duration, Lerp);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration) =>
            new TweenerCore<float>(target, () => target.localScale.y,
                y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration, Lerp);

        /// <summary>
        /// Turns the shorter way to the Euler angles.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            new TweenerCore<Quaternion>(target, () => target.rotation, q => target.rotation = q,
                Quaternion.Euler(endValue), duration, Quaternion.Slerp);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            new TweenerCore<float>(target, () => target.position.x,
                x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration, Lerp);

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration) =>
            new TweenerCore<float>(target, () => target.anchoredPosition.x,
                x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration, Lerp);
    }
}
