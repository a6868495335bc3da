// Stand-in for Unity's assets: ScriptableObject, Resources (PNG sprites), Sprite, Texture2D, SpriteRenderer.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serial.Fill(so, 0);
            so.Send("Awake");
            so.Send("OnEnable");
            return so;
        }

        internal override void Kill()
        {
            Send("OnDisable");
            Send("OnDestroy");
            Dead = true;
        }
    }

    public sealed class Texture2D : Object
    {
        public Texture2D(int width, int height) { (this.width, this.height) = (width, height); }

        public int width { get; }
        public int height { get; }
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }

        /// <summary>
        /// The texture and the pivot are dropped, whereas Unity's sprite exposes both as texture
        /// and pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect, name = texture.name };
    }

    public sealed class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public static class Resources
    {
        public static readonly string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        private static readonly Dictionary<string, Sprite> Loaded = new Dictionary<string, Sprite>();

        // Reads <Root>/<path>.png, its size from the PNG's IHDR chunk. Missing, or not a PNG: null.
        public static T Load<T>(string path) where T : Object
        {
            // Any type but Sprite gives null, whereas Unity also loads textures, audio clips and
            // prefabs from Resources.
            if (typeof(T) != typeof(Sprite)) return null;
            if (!Loaded.TryGetValue(path, out var sprite))
            {
                var file = Path.Combine(Root, path + ".png");
                var head = new byte[24];
                if (!File.Exists(file)) return null;
                using (var s = File.OpenRead(file)) s.ReadAtLeast(head, 24, false);
                if (head[0] != 0x89 || head[1] != 'P' || head[2] != 'N' || head[3] != 'G' || head[12] != 'I' || head[13] != 'H' || head[14] != 'D' || head[15] != 'R')
                    return null;
                var tex = new Texture2D(BigEndian(head, 16), BigEndian(head, 20)) { name = Path.GetFileName(path) };
                Loaded[path] = sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            return sprite as T;
        }

        private static int BigEndian(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];

        // Forgets what was loaded, so the next Load reads the file again.
        public static AsyncOperation UnloadUnusedAssets()
        {
            Loaded.Clear();
            // This finishes at once, whereas Unity's unload is asynchronous.
            return new AsyncOperation { progress = 1f, isDone = true };
        }
    }
}
