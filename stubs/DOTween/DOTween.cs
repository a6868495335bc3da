// Stand-in for DOTween's DOTween class and its hidden runner: makes tweens, kills them, advances them.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make<float, FloatOptions>(getter, setter, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make<Vector3, VectorOptions>(getter, setter, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Make<Color, ColorOptions>(getter, setter, endValue, duration);
        }

        // Kills the live tweens whose target is `target`; returns how many.
        public static int Kill(object target)
        {
            int count = 0;
            foreach (var tween in DOTweenComponent.Live.ToArray())
            {
                if (tween.active && Equals(tween.target, target))
                {
                    tween.Kill();
                    count++;
                }
            }
            return count;
        }

        internal static TweenerCore<T, T, TOptions> Make<T, TOptions>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration)
            where TOptions : struct, ITweenPlugin<T>
        {
            var tween = new TweenerCore<T, T, TOptions>(getter, setter, endValue, duration);
            DOTweenComponent.Live.Add(tween);
            return tween;
        }
    }
}

namespace DG.Tweening.Core
{
    // The hidden DontDestroyOnLoad behaviour whose Update advances every live tween by Time.deltaTime.
    sealed class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        readonly List<Tween> tweens = new List<Tween>();

        // Made on first use and again once destroyed (as by Host.Reset): the old tweens go with it.
        internal static List<Tween> Live
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("[DOTween]");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<DOTweenComponent>();
                }
                return instance.tweens;
            }
        }

        // Tweens made during this pass (as by OnComplete) start on the next frame.
        void Update()
        {
            float deltaTime = Time.deltaTime;
            foreach (var tween in tweens.ToArray())
            {
                if (tween.active)
                {
                    tween.Advance(deltaTime);
                }
            }
            tweens.RemoveAll(t => !t.active);
        }
    }
}
