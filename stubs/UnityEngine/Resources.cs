// Stand-in for the engine (Unity 4 API, headless): Resources.Load from the Resources folder next
// to the assemblies (TextAsset from .json/.txt, AudioClip from .wav) or a prefab the host
// registered (EngineHost.RegisterPrefab).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        private static string Folder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            Object found;
            if (_loaded.TryGetValue(path, out found))
            {
                return found;
            }
            var file = Path.Combine(Folder, path);
            // Only .json and .txt become TextAssets here, and .txt is kept when both exist; Unity
            // also imports other text extensions such as .bytes and .xml.
            foreach (var ext in new[] { ".json", ".txt" })
            {
                if (File.Exists(file + ext))
                {
                    found = new TextAsset(File.ReadAllText(file + ext));
                }
            }
            if (found == null && File.Exists(file + ".wav"))
            {
                found = AudioClip.FromWav(File.ReadAllBytes(file + ".wav"));
            }
            if (found != null)
            {
                found.name = Path.GetFileName(path);
                _loaded[path] = found;
                return found;
            }
            return EngineHost.GetPrefab(path);
        }
    }
}
