using UnityEngine;
using UnityEngine.Events;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Components.Tests
{
    // Each test builds its own small scene on a fresh engine (1280x720 screen).
    public abstract class SceneTest
    {
        protected SceneTest()
        {
            Host.Reset();
        }

        protected static T Make<T>(string name, Transform parent = null) where T : Component
        {
            var go = new GameObject(name);
            go.transform.parent = parent;
            return go.AddComponent<T>();
        }

        // Serialized fields as the inspector would set them: name, value, name, value...
        protected static void Set(object target, params object[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2)
            {
                Host.SetField(target, (string)pairs[i], pairs[i + 1]);
            }
        }

        protected static UnityEvent Event(UnityAction action)
        {
            var e = new UnityEvent();
            e.AddListener(action);
            return e;
        }

        protected static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

        // The default camera (orthographic, size 5): 72 screen pixels per world unit.
        protected static void Cam(Vector3 position) => Make<Camera>("Main Camera").transform.position = position;

        // The screen point over world (x, y) for that camera at x = y = 0.
        protected static Vector2 W(float x, float y) => new Vector2(640f + x * 72f, 360f + y * 72f);

        protected static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
        }

        protected static void Near(Color expected, Color actual)
        {
            Near(new Vector3(expected.r, expected.g, expected.b), new Vector3(actual.r, actual.g, actual.b));
            Assert.Equal(expected.a, actual.a, 3);
        }
    }
}
