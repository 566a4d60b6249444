// Stand-in for Easy Save's static ES3 API: every key lives in one JSON file, SaveFile.es3, under
// Application.persistentDataPath, read from disk on each call and written on each change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES3
{
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    static string FilePath => Path.Combine(Application.persistentDataPath, "SaveFile.es3");

    static Dictionary<string, JsonElement> Read() =>
        File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
            : new Dictionary<string, JsonElement>();

    static void Write(Dictionary<string, JsonElement> keys) => File.WriteAllText(FilePath, JsonSerializer.Serialize(keys));

    public static bool KeyExists(string key) => Read().ContainsKey(key);

    public static void Save<T>(string key, T value)
    {
        var keys = Read();
        keys[key] = JsonSerializer.SerializeToElement(value, options);
        Write(keys);
    }

    public static T Load<T>(string key)
    {
        if (!Read().TryGetValue(key, out var element))
            throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"SaveFile.es3\".");
        return element.Deserialize<T>(options);
    }

    public static void DeleteKey(string key)
    {
        var keys = Read();
        if (keys.Remove(key)) Write(keys);
    }
}
