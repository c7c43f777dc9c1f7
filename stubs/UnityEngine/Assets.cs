// Stand-in for Unity's TextAsset, Sprite and Resources.Load (the engine is not on this machine): assets are files under <dataPath>/**/Resources/.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; }
        public string text => Encoding.UTF8.GetString(bytes);
        public TextAsset(string name, byte[] bytes) { this.name = name; this.bytes = bytes; }
    }

    // A named blank placeholder: there is no art.
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public static class Resources
    {
        static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg" };

        public static Object Load(string path, Type type)
        {
            bool wantSprite = type == typeof(Sprite);
            if (!wantSprite && !type.IsAssignableFrom(typeof(TextAsset))) return null;
            string file = Find(path, f => imageExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()) == wantSprite);
            if (file == null) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            return wantSprite ? new Sprite(name) : new TextAsset(name, File.ReadAllBytes(file));
        }

        // The first file <dataPath>/**/Resources/<path>.* (in path order) that passes the filter.
        static string Find(string path, Func<string, bool> filter)
        {
            if (!Directory.Exists(Application.dataPath)) return null;
            string sub = Path.GetDirectoryName(path) ?? "", file = Path.GetFileName(path) + ".*";
            return Directory.EnumerateDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories)
                .OrderBy(d => d, StringComparer.Ordinal)
                .Select(d => Path.Combine(d, sub))
                .Where(Directory.Exists)
                .SelectMany(d => Directory.GetFiles(d, file).OrderBy(f => f, StringComparer.Ordinal))
                .FirstOrDefault(f => !f.EndsWith(".meta") && filter(f));
        }
    }
}
