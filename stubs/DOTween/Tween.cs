// Stand-in for DOTween's Tween, Tweener and TweenerCore: a value driven from its start to its end over time.
using System;
using DG.Tweening.Plugins;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InBack, OutBack, InBounce, OutBounce
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal Ease ease = Ease.OutQuad;
        internal UnityEngine.AnimationCurve curve;
        internal TweenCallback onComplete;
        internal bool active = true;
        bool started;
        double elapsed;

        // Reads the start value: DOTween does it when the tween starts, not when it is made.
        internal abstract void Begin();

        // Sets the value at eased progress p; p == 1 sets the end value exactly.
        internal abstract void Apply(float p);

        public void Kill(bool complete = false)
        {
            if (!active)
            {
                return;
            }
            if (complete && !TargetDestroyed())
            {
                Finish();
            }
            active = false;
        }

        internal void Advance(float deltaTime)
        {
            if (TargetDestroyed())
            {
                active = false;
                return;
            }
            StartOnce();
            elapsed += deltaTime;
            // The tolerance absorbs float frame times summing to just under the duration.
            if (elapsed + 1e-6 >= duration)
            {
                Finish();
            }
            else
            {
                float t = (float)(elapsed / duration);
                Apply(curve != null ? curve.Evaluate(t) : Eased(ease, t));
            }
        }

        bool TargetDestroyed()
        {
            var o = target as UnityEngine.Object;
            return !ReferenceEquals(o, null) && o == null;
        }

        void StartOnce()
        {
            if (!started)
            {
                started = true;
                Begin();
            }
        }

        // Inactive before OnComplete runs, so a throwing callback leaves no half-done tween behind.
        void Finish()
        {
            StartOnce();
            Apply(curve != null ? curve.Evaluate(1f) : 1f);
            active = false;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        static float Eased(Ease ease, float t)
        {
            const float c1 = 1.70158f, c3 = c1 + 1f;
            float u = 1f - t;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * u * u;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - u * u * u;
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * u * u * u;
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBack: return 1f - c3 * u * u * u + c1 * u * u;
                case Ease.InBounce: return 1f - OutBounce(u);
                case Ease.OutBounce: return OutBounce(t);
                default: return 1f - u * u; // OutQuad, DOTween's default ease, also for Unset
            }
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d)
            {
                return n * t * t;
            }
            if (t < 2f / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }

    public abstract class Tweener : Tween
    {
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // T2 (DOTween's end-value type) equals T1 in every tween made here.
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct, ITweenPlugin<T1>
    {
        readonly DOGetter<T1> getter;
        readonly DOSetter<T1> setter;
        readonly T1 endValue;
        T1 startValue;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T1 endValue, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override void Begin()
        {
            startValue = getter();
        }

        internal override void Apply(float p)
        {
            setter(p == 1f ? endValue : default(TPlugOptions).Evaluate(startValue, endValue, p));
        }
    }
}
