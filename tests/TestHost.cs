// Test helpers: a fresh data folder per test (with the game's statics back at their start values),
// a frame stepper and a builder of named children (the start's SceneBuilder builds the scene).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestHost
{
    static List<KeyValuePair<FieldInfo, object>> statics;

    /// <summary>A new empty data folder, an empty scene, and the game's singletons gone.</summary>
    public static string Fresh()
    {
        string dir = Path.Combine(Path.GetTempPath(), "die-tests", Guid.NewGuid().ToString("N"));
        Restart(dir);
        return dir;
    }

    /// <summary>The program started again on the same data folder.</summary>
    public static void Restart(string dir)
    {
        Host.Reset(dir);
        if (statics == null)
        {
            statics = new List<KeyValuePair<FieldInfo, object>>();
            var types = typeof(GameContext).Assembly.GetTypes()
                .Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => new[] { t, t.BaseType, t.BaseType?.BaseType })
                .Where(t => t != null && t.Assembly == typeof(GameContext).Assembly && !t.ContainsGenericParameters).Distinct();
            foreach (var t in types)
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly)
                        statics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
        }
        foreach (var s in statics)
        {
            if (s.Value is IDictionary d) d.Clear();
            else if (s.Value is IList l && !(l is Array)) l.Clear();
            s.Key.SetValue(null, s.Value);
        }
    }

    public static void Frames(int count, float dt = 1f / 60)
    {
        for (int i = 0; i < count; i++)
            Host.Frame(dt);
    }

    public static void Run(float seconds, float dt = 1f / 60)
    {
        Frames((int)Math.Ceiling(seconds / dt), dt);
    }

    /// <summary>Frames a few real milliseconds apart until done holds, for what comes over the network (the ad config's answer).</summary>
    public static void Until(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++)
        {
            System.Threading.Thread.Sleep(5);
            Host.Frame(1f / 60);
        }
    }

    /// <summary>The child at a path such as "Play/lightBar/yao_light", made where missing.</summary>
    public static GameObject Child(GameObject parent, string path)
    {
        return SceneBuilder.Child(parent, path);
    }

    public static T Child<T>(GameObject parent, string path) where T : Component
    {
        GameObject go = Child(parent, path);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    public static bool Logged(string text)
    {
        return Host.Log.Any(l => l.Contains(text));
    }
}
