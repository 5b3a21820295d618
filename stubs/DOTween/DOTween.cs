// Stand-in for the tween package: creation, settings and shortcut extensions, and the per-frame manager.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>
        /// With no SetEase, a tween made here changes linearly in this stub, unlike DOTween, whose
        /// default ease is OutQuad.
        /// </summary>
        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter,
            float end_value, float duration) => To(getter, setter, end_value, duration, Lerp, null);

        public static Sequence Sequence() => TweenManager.Add(new Sequence());

        internal static TweenerCore<T, T, FloatOptions> To<T>(DOGetter<T> getter, DOSetter<T> setter, T end_value,
            float duration, System.Func<T, T, float, T> lerp, object target)
        {
            var tween = new TweenerCore<T, T, FloatOptions>(getter, setter, end_value, duration, lerp) { target = target };
            return TweenManager.Add(tween);
        }

        // Unclamped so that curves may overshoot; exact end value at 1.
        internal static float Lerp(float a, float b, float t) => t == 1f ? b : a + (b - a) * t;

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
            new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));

        internal static Color Lerp(Color a, Color b, float t) =>
            new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));

        // Each angle turns the short way round.
        internal static Vector3 LerpAngles(Vector3 a, Vector3 b, float t) => t == 1f ? b :
            new Vector3(a.x + DeltaAngle(a.x, b.x) * t, a.y + DeltaAngle(a.y, b.y) * t, a.z + DeltaAngle(a.z, b.z) * t);

        private static float DeltaAngle(float from, float to) => (((to - from) % 360f) + 540f) % 360f - 180f;
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        public static T SetEase<T>(this T tween, AnimationCurve curve) where T : Tween
        {
            tween.ease = curve;
            return tween;
        }

        public static T SetUpdate<T>(this T tween, bool is_independent_update) where T : Tween
        {
            tween.independentUpdate = is_independent_update;
            return tween;
        }

        public static T SetId<T>(this T tween, object id) where T : Tween
        {
            tween.id = id;
            return tween;
        }
    }

    public static class ShortcutExtensions
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float end_value, float duration) =>
            DOTween.To(() => target.alpha, value => target.alpha = value, end_value, duration, DOTween.Lerp, target);

        public static TweenerCore<float, float, FloatOptions> DOFade(this AudioSource target, float end_value, float duration) =>
            DOTween.To(() => target.volume, value => target.volume = value, end_value, duration, DOTween.Lerp, target);

        public static Tweener DOScale(this Transform target, Vector3 end_value, float duration) =>
            DOTween.To(() => target.localScale, value => target.localScale = value, end_value, duration, DOTween.Lerp, target);

        public static Tweener DOScaleX(this Transform target, float end_value, float duration) =>
            DOTween.To(() => target.localScale.x,
                value => target.localScale = new Vector3(value, target.localScale.y, target.localScale.z),
                end_value, duration, DOTween.Lerp, target);

        public static Tweener DOAnchorPosY(this RectTransform target, float end_value, float duration) =>
            DOTween.To(() => target.anchoredPosition.y,
                value => target.anchoredPosition = new Vector2(target.anchoredPosition.x, value),
                end_value, duration, DOTween.Lerp, target);

        public static Tweener DORotate(this Transform target, Vector3 end_value, float duration) =>
            DOTween.To(() => target.eulerAngles, value => target.rotation = Quaternion.Euler(value),
                end_value, duration, DOTween.LerpAngles, target);

        public static Tweener DOColor(this Graphic target, Color end_value, float duration) =>
            DOTween.To(() => target.color, value => target.color = value, end_value, duration, DOTween.Lerp, target);

        // Kills the tweens (and sequences holding tweens) whose target or id is this component.
        public static int DOKill(this Component target) => TweenManager.Kill(target);
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> _tweens = new();

        internal static T Add<T>(T tween) where T : Tween
        {
            _tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween) => _tweens.Remove(tween);

        internal static int Kill(object target_or_id)
        {
            int count = 0;
            foreach (Tween tween in _tweens)
            {
                if (tween.killed || tween.done || !tween.Concerns(target_or_id)) continue;
                tween.Kill();
                count++;
            }
            return count;
        }

        internal static void Update(float delta_time, float unscaled_delta_time)
        {
            foreach (Tween tween in _tweens.ToArray())
            {
                if (tween.killed || tween.done) continue;
                if (tween.IsTargetDestroyed()) tween.killed = true;
                else tween.GoTo(tween.elapsed + (tween.independentUpdate ? unscaled_delta_time : delta_time));
            }
            _tweens.RemoveAll(tween => tween.killed || tween.done);
        }

        internal static void Reset() => _tweens.Clear();
    }
}
