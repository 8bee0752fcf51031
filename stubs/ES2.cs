// Small working replacement for the Easy Save 2 library (ES2), written from the game's calls: each
// key is a text file of that name in Application.persistentDataPath, so what one run saves the
// next loads. Lists are saved comma separated. Loading a key never saved throws, as ES2 does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class ES2
{
    static string PathOf(string key) => Path.Combine(Application.persistentDataPath, key);

    public static bool Exists(string key) => File.Exists(PathOf(key));

    public static void Save<T>(T data, string key) => File.WriteAllText(PathOf(key),
        data is IEnumerable list && !(data is string) ? string.Join(",", list.Cast<object>()) : Convert.ToString(data, CultureInfo.InvariantCulture));

    public static T Load<T>(string key) => Parse<T>(File.ReadAllText(PathOf(key)).Trim());

    public static List<T> LoadList<T>(string key) =>
        File.ReadAllText(PathOf(key)).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(Parse<T>).ToList();

    static T Parse<T>(string text) => (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
}
