// Stand-in for the localization plug-in: LanguageManager.LoadLanguageFile loads that language's
// key/text file from the Resources folder (Languages/<Language>, one "key=text" a line), and text
// meshes look their keys up in it.
using System.Collections.Generic;
using UnityEngine;

public enum Language { English }

public static class LanguageManager
{
    static readonly Dictionary<string, string> texts = new Dictionary<string, string>();

    public static void LoadLanguageFile(Language language)
    {
        texts.Clear();
        TextAsset file = Resources.Load("Languages/" + language) as TextAsset;
        if (file == null) { Debug.LogError("Language file for " + language + " not found"); return; }
        foreach (string line in file.text.Split('\n'))
        {
            int eq = line.IndexOf('=');
            if (eq > 0) texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
        }
    }

    /// <summary>The loaded text for a key; the key itself when no loaded file has it.</summary>
    public static string GetText(string key)
    {
        return key != null && texts.TryGetValue(key, out string text) ? text : key;
    }
}
