using SimpleJSON;

/// <summary>The current weather, read from StreamingAssets/weather.json that the weather feed keeps current</summary>
public static class WeatherInfos {
    public static JSONNode CurrentWeather { get; private set; }

    public static void Load() {
        string lWeather = Utils.ReadStreamingAsset("weather.json");
        CurrentWeather = lWeather == null ? null : JSON.Parse(lWeather);
    }
}
