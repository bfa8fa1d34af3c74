// Small working replacement for the LanguageManager plug-in (not its code): reads the game's language
// file, Application.dataPath + "/Resources/Languages/<Language>.txt", one Key=Text a line.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public enum Language { English, Russian }

public static class LanguageManager
{
    static Dictionary<string, string> texts = new Dictionary<string, string>();

    public static void LoadLanguageFile(Language language) =>
        texts = File.ReadAllLines(Application.dataPath + "/Resources/Languages/" + language + ".txt")
            .Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2)
            .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim());

    public static string GetText(string key) => texts.TryGetValue(key, out string text) ? text : key;
}
