// Stand-in for DOTween's plugin options (DG.Tweening.Plugins.Options); here each also interpolates its value.
using DG.Tweening.Plugins;
using UnityEngine;

namespace DG.Tweening.Plugins
{
    // Stand-in only: how a tween's options type interpolates between start and end (t may leave [0, 1]).
    public interface ITweenPlugin<T>
    {
        T Evaluate(T from, T to, float t);
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions : ITweenPlugin<float>
    {
        public float Evaluate(float from, float to, float t)
        {
            return from + (to - from) * t;
        }
    }

    public struct VectorOptions : ITweenPlugin<Vector3>
    {
        public Vector3 Evaluate(Vector3 from, Vector3 to, float t)
        {
            return from + (to - from) * t;
        }
    }

    public struct ColorOptions : ITweenPlugin<Color>
    {
        public Color Evaluate(Color from, Color to, float t)
        {
            return from + (to - from) * t;
        }
    }

    // Euler angles, each axis turning the short way round (DOTween's RotateMode.Fast).
    public struct QuaternionOptions : ITweenPlugin<Vector3>
    {
        public Vector3 Evaluate(Vector3 from, Vector3 to, float t)
        {
            return new Vector3(Turn(from.x, to.x, t), Turn(from.y, to.y, t), Turn(from.z, to.z, t));
        }

        static float Turn(float from, float to, float t)
        {
            float d = (to - from) % 360f;
            d = d > 180f ? d - 360f : d < -180f ? d + 360f : d;
            return from + d * t;
        }
    }
}
