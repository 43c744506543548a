// Stand-in for UnityEngine.ScriptableObject, Sprite, Texture, Texture2D, RenderTexture, AudioClip and Resources (Unity engine).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var o = (T)Activator.CreateInstance(typeof(T), true);
            EngineHost.Send(o, "Awake");
            EngineHost.Send(o, "OnEnable");
            return o;
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        Sprite() { }
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) => new Sprite { texture = texture };
    }

    public class AudioClip : Object
    {
        AudioClip() { }
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class Resources
    {
        static readonly List<(string path, Object asset)> assets = new List<(string, Object)>();

        // Host: registers an asset under a Resources path (several types may share a path).
        public static void Add(string path, Object asset)
        {
            assets.RemoveAll(a => a.path == path && a.asset.GetType() == asset.GetType());
            assets.Add((path, asset));
        }

        public static Object Load(string path) => assets.FirstOrDefault(a => a.path == path).asset;
        public static T Load<T>(string path) where T : Object => assets.Where(a => a.path == path).Select(a => a.asset).OfType<T>().FirstOrDefault();

        // Every asset of type T under the folder, in the order registered.
        public static T[] LoadAll<T>(string path) where T : Object =>
            assets.Where(a => path == "" || a.path.StartsWith(path + "/")).Select(a => a.asset).OfType<T>().ToArray();
    }
}
