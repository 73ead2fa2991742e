using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Looks up the English text for a key in Resources/Localization (a flat JSON object key → text),
/// loaded once on first use. An unknown key returns the key itself.
/// </summary>
public static class Localization
{
    private static Dictionary<string, string> mStrings;

    public static string Localize(string key)
    {
        if (mStrings == null)
        {
            TextAsset textJson = Resources.Load("Localization") as TextAsset;
            mStrings = JsonConvert.DeserializeObject<Dictionary<string, string>>(textJson.text);
        }

        string text;
        if (key != null && mStrings.TryGetValue(key, out text))
        {
            return text;
        }

        return key;
    }
}
