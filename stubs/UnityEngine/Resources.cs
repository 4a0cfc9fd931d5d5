// Stand-in for the Unity engine (UnityEngine.Resources): reads the project's Resources/ folder. A file becomes a
// TextAsset; a prefab path with no file becomes a blank placeholder prefab named after its last segment.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();
        private static string s_root;

        // Set by the host: builds what a placeholder prefab carries (a menu prefab's root controller, say).
        public static Action<string, GameObject> placeholderBuilder;

        // The nearest Resources/ folder above the working folder or the program.
        public static string root
        {
            get { return s_root ?? (s_root = FindUp(Directory.GetCurrentDirectory()) ?? FindUp(AppContext.BaseDirectory) ?? "Resources"); }
            set { s_root = value; s_loaded.Clear(); }
        }

        private static string FindUp(string dir)
        {
            for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Resources")) && File.Exists(Path.Combine(d.FullName, "Game.csproj")))
                    return Path.Combine(d.FullName, "Resources");
            return null;
        }

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance;
            if (s_loaded.TryGetValue(key, out Object cached) && cached) return cached;
            Object obj = Find(path, systemTypeInstance);
            if (obj != null) s_loaded[key] = obj;
            return obj;
        }

        private static Object Find(string path, Type type)
        {
            bool wantsText = type == null || type == typeof(TextAsset);
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
            string stem = Path.GetFileName(path);
            if (wantsText && Directory.Exists(dir))
                foreach (string file in Directory.GetFiles(dir, stem + ".*"))
                    if (Path.GetFileNameWithoutExtension(file) == stem)
                        return new TextAsset(File.ReadAllBytes(file)) { name = stem };
            string first = path.Split('/')[0];
            bool prefabPath = first == "MenuPrefabs" || first == "Prefabs";
            if (type == typeof(GameObject) || (type == null && prefabPath))
            {
                var go = new GameObject(stem, false) { m_placeholder = true, m_asset = true };
                placeholderBuilder?.Invoke(path, go);
                return go;
            }
            return null;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var pair in new List<KeyValuePair<string, Object>>(s_loaded))
                if (pair.Value == assetToUnload) s_loaded.Remove(pair.Key);
        }
    }
}
