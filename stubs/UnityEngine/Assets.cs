// Stand-in for the Unity engine: Resources, blank art assets, scenes, AsyncOperation and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// <summary>Art is a blank placeholder with a name and a size.</summary>
    public class Texture : Object
    {
        public int width = 100, height = 100;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Sprite : Object
    {
        internal float width = 100, height = 100;
    }
    public class AudioClip : Object
    {
        public float length;
    }
    public class Material : Object { }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>
        /// A text file under the Resources folder is a TextAsset; a GameObject path is a placeholder
        /// prefab built from the data file beside it (path.json); art is a blank asset.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out Object found)) return found;
            Object result = null;
            // Unity answers null where no asset exists, but here a GameObject or art request never
            // checks for one and goes to Serializer's placeholder prefab or blank asset.
            string file = TextFile(path);
            if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
                result = new TextAsset(File.ReadAllText(file));
            else if (type == typeof(Object) || type == typeof(GameObject))
                result = Serializer.BuildPrefab(path);
            else if (typeof(Object).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type) && type != typeof(TextAsset))
                result = Serializer.Blank(type, path.Substring(path.LastIndexOf('/') + 1));
            cache[key] = result;
            return result;
        }

        static string TextFile(string path)
        {
            string full = Path.Combine(Host.ResourcesPath, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(full);
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name && Path.GetExtension(f) != ".json")
                ?? (File.Exists(full) ? full : null);
        }

        /// <summary>
        /// Does nothing, and the cache keeps answering the same object, while Unity frees the
        /// asset.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Only ever 0 or 1, unlike Unity's progress, which climbs while the scene loads.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    /// <summary>Loads a file URL (file://...) or a path from disk; a PNG or JPEG gives a texture of its real size.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public string error { get; }
        public Texture2D texture { get; }

        /// <summary>
        /// The file is read at once in the constructor, so the result is ready before any yield,
        /// while Unity's WWW loads over several frames.
        /// </summary>
        public WWW(string url)
        {
            string path = url != null && url.StartsWith("file://") ? new Uri(url).LocalPath : url;
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) { error = "Couldn't open file " + url; return; }
            byte[] bytes = File.ReadAllBytes(path);
            int w, h;
            if (ImageSize(bytes, out w, out h)) texture = new Texture2D(w, h) { name = Path.GetFileName(path) };
            else error = "Not an image: " + url;
        }

        public override bool keepWaiting { get { return false; } }
        public bool isDone { get { return true; } }
        public void Dispose() { }

        static bool ImageSize(byte[] b, out int w, out int h)
        {
            w = h = 0;
            if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                h = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                return true;
            }
            if (b.Length > 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length && b[i] == 0xFF)
                {
                    byte marker = b[i + 1];
                    int len = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        h = (b[i + 5] << 8) | b[i + 6];
                        w = (b[i + 7] << 8) | b[i + 8];
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>A load happens at the end of the frame: the old scene's objects go, the new scene's are built.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string name) { LoadSceneAsync(name); }
        public static AsyncOperation LoadSceneAsync(string name)
        {
            Host.pendingScene = name;
            Host.pendingLoad = new AsyncOperation();
            return Host.pendingLoad;
        }

        internal static void DoLoad()
        {
            string name = Host.pendingScene;
            AsyncOperation op = Host.pendingLoad;
            Host.pendingScene = null;
            Host.pendingLoad = null;
            Host.ClearScene();
            if (Host.Scenes.TryGetValue(name, out Action build)) build();
            op.isDone = true;
        }
    }
}
