// Stand-in for UnityEngine's Resources (Unity is not here): data files come from the Resources folder copied
// beside the game; prefabs come back as placeholder GameObjects carrying the component Engine.RegisterPrefab
// names for the path; art (Sprite, UIAtlas, AudioClip, Material ...) as blank placeholders named after the path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly string[] s_Extensions = { ".xml", ".txt", ".json", ".bytes" };

        public static Object Load(string path) => Load(path, null);
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type;
            if (s_Cache.TryGetValue(key, out Object cached) && cached) return cached;
            Object asset = Make(path, type);
            if (asset != null) s_Cache[key] = asset;
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1f };

        static Object Make(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type == null || type == typeof(Object) || type == typeof(TextAsset))
            {
                foreach (string ext in s_Extensions)
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file)) return new TextAsset { name = name, bytes = File.ReadAllBytes(file) };
                }
                if (type == typeof(TextAsset)) return null;
            }
            if (type == null || type == typeof(Object) || type == typeof(GameObject))
            {
                var prefab = new GameObject(name) { m_Prefab = true, m_Placeholder = true, m_ActiveSelf = !Engine.InactivePrefabs.Contains(path) };
                Type root = Engine.PrefabType(path);
                if (root != null) prefab.AddComponent(root);
                return prefab;
            }
            if (typeof(Component).IsAssignableFrom(type))
                return new GameObject(name) { m_Prefab = true, m_Placeholder = true }.AddComponent(type);
            var blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            return blank;
        }
    }
}
