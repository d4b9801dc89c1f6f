// Stands in for the Unity engine's Resources: a blank placeholder named after its path, cached per path and type.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(GameObject));
        /// <summary>
        /// Any path gives a placeholder here, whereas Unity returns null for a path with no asset.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var t = systemTypeInstance;
            if (cache.TryGetValue((path, t), out var o) && o) return o;
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                var go = new GameObject(path);
                go.MakeAsset();
                o = t == typeof(GameObject) ? go : go.AddComponent(t);
            }
            else if (t == typeof(Sprite) || t == typeof(Object)) o = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f), 100);
            else if (t == typeof(Texture2D) || t == typeof(Texture)) o = new Texture2D(100, 100);
            else o = (Object)Activator.CreateInstance(t, true);
            o.name = path;
            return cache[(path, t)] = o;
        }
        /// <summary>
        /// Always empty in this stub; Unity returns every matching asset under the path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object => new T[0];
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(true);
        internal static void Clear() => cache.Clear();
    }
}
