/*
 * Reads config.json once, at startup: it passes the language to LanguageManager, which loads that
 * language's texts, and keeps the weather module's city override in Modules, which stays null
 * until Load has run.
 */
using SimpleJSON;

/// <summary>The settings of the kiosk, read from StreamingAssets/config.json</summary>
public static class Config {
    public static ModulesConfig Modules { get; private set; }

    public static void Load() {
        JSONNode lJson = JSON.Parse(Utils.ReadStreamingAsset("config.json"));
        LanguageManager.Load(lJson["language"]);
        Modules = new ModulesConfig(new WeatherModuleConfig(lJson["modules"]["weatherModule"]["overrideCity"]));
    }

    public record ModulesConfig(WeatherModuleConfig WeatherModule);

    public record WeatherModuleConfig(string OverrideCity);
}
