// Stand-in for DOTween's extension methods (tween settings, shortcuts on Unity components) and DOVirtual.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            t.curve = null;
            return t;
        }

        // The curve maps progress in [0, 1] to eased progress.
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween
        {
            t.curve = curve;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return DOTween.To(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            var end = new Vector3(endValue, endValue, endValue);
            return DOTween.To(() => target.localScale, x => target.localScale = x, end, duration).SetTarget(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.position, x => target.position = x, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration).SetTarget(target);
        }

        // Moves x only; y and z stay free to change meanwhile.
        public static TweenerCore<float, float, FloatOptions> DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            DOSetter<float> setX = x =>
            {
                var p = target.localPosition;
                target.localPosition = new Vector3(x, p.y, p.z);
            };
            return DOTween.To(() => target.localPosition.x, setX, endValue, duration).SetTarget(target);
        }

        // Tweens the Euler angles, each axis the short way round.
        public static TweenerCore<Vector3, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make<Vector3, QuaternionOptions>(() => target.eulerAngles, x => target.eulerAngles = x, endValue, duration)
                .SetTarget(target);
        }

        public static int DOKill(this Component target)
        {
            return DOTween.Kill(target);
        }
    }

    public static class DOVirtual
    {
        // Calls onVirtualUpdate with the value at each update.
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            float value = from;
            return DOTween.To(() => value, x =>
            {
                value = x;
                onVirtualUpdate(x);
            }, to, duration);
        }

        // Calls callback once `delay` seconds have passed, through the frame loop.
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            float clock = 0f;
            return DOTween.To(() => clock, x => clock = x, delay, delay).SetEase(Ease.Linear).OnComplete(callback);
        }
    }
}
