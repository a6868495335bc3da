// Stand-in for DOTween's Tween, Tweener and TweenerCore: a value driven from its start to its end over time.
using System;
using DG.Tweening.Plugins;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, OutQuad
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

        public void Kill()
        {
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
            float u = 1f - t;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                default: return 1f - u * u; // OutQuad, DOTween's default ease, also for Unset
            }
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
