using SimpleJSON;

/// <summary>The language of the kiosk and its texts, read from StreamingAssets/languages.json</summary>
public static class LanguageManager {
    private static JSONNode sValues;

    public static string CurrentLanguage { get; private set; }

    public static void Load(string pLanguage) {
        CurrentLanguage = pLanguage;
        sValues = JSON.Parse(Utils.ReadStreamingAsset("languages.json"))[pLanguage];
    }

    /// <summary>The text of pKey in the current language, else pKey</summary>
    public static string GetValue(string pKey) {
        return sValues[pKey] ?? pKey;
    }
}
