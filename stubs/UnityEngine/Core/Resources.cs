// Stand-in for Unity's UnityEngine.Resources, written for this project: what the host registered
// (Host.Register), else a blank placeholder for art, else null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (Host.registry.TryGetValue(path, out var asset) && systemTypeInstance.IsInstanceOfType(asset)) return asset;
            // Unity returns null for a missing asset; here a missing sprite, texture or clip gets
            // a cached blank placeholder.
            if (systemTypeInstance != typeof(Sprite) && systemTypeInstance != typeof(Texture2D) && systemTypeInstance != typeof(AudioClip)) return null;
            if (cache.TryGetValue((path, systemTypeInstance), out var art)) return art;
            art = (Object)Activator.CreateInstance(systemTypeInstance);
            art.name = path.Substring(path.LastIndexOf('/') + 1);
            return cache[(path, systemTypeInstance)] = art;
        }
    }
}
