// Stand-in for Unity's SceneManager, Scene and AsyncOperation: scenes are builders registered in Host.Scenes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string Scene;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        // Progress rises each frame and holds at 0.9 until activation is allowed; the next frame loads.
        internal void Step()
        {
            if (progress < 0.9f) progress = Math.Min(0.9f, progress + 0.3f);
            else if (allowSceneActivation)
            {
                SceneManagement.SceneManager.Load(Scene);
                (progress, isDone) = (1f, true);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        // The scene's roots: neither assets nor DontDestroyOnLoad objects.
        public GameObject[] GetRootGameObjects() => Host.Objects.Where(g => !g.Dead && g.transform.Parent == null && !g.IsAsset && !g.Persistent).ToArray();
    }

    public static class SceneManager
    {
        private static string _active = "", _pending;
        private static readonly List<AsyncOperation> Loading = new List<AsyncOperation>();

        public static Scene GetActiveScene() => new Scene { name = _active };

        // Inside a frame the load happens at its end, as Unity loads on the next frame.
        public static void LoadScene(string sceneName)
        {
            if (Host.InFrame) _pending = sceneName;
            else Load(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { Scene = sceneName };
            Loading.Add(op);
            return op;
        }

        internal static void Load(string sceneName)
        {
            if (!Host.Scenes.TryGetValue(sceneName, out var build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not in Host.Scenes.");
                return;
            }
            foreach (var g in GetActiveScene().GetRootGameObjects()) Object.DestroyImmediate(g);
            _active = sceneName;
            build();
        }

        internal static void Step()
        {
            foreach (var op in Loading.ToArray()) op.Step();
            Loading.RemoveAll(op => op.isDone);
        }

        internal static void LoadPending()
        {
            var name = _pending;
            _pending = null;
            if (name != null) Load(name);
        }

        internal static void Clear()
        {
            (_active, _pending) = ("", null);
            Loading.Clear();
        }
    }
}
