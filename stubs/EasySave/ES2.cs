// Stand-in for Easy Save 2's ES2 (plain stand-in): each value is a JSON file named after its
// identifier, under Application.persistentDataPath/ES2.
using System.IO;
using System.Text.Json;
using UnityEngine;

public class ES2
{
    private static string PathOf(string identifier) { return Path.Combine(Application.persistentDataPath, "ES2", identifier + ".json"); }

    public static bool Exists(string identifier) { return File.Exists(PathOf(identifier)); }

    public static T Load<T>(string identifier) { return JsonSerializer.Deserialize<T>(File.ReadAllText(PathOf(identifier))); }

    public static void Save<T>(T data, string identifier)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(PathOf(identifier)));
        File.WriteAllText(PathOf(identifier), JsonSerializer.Serialize(data));
    }
}
