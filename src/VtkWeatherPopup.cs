/*
 * Shows the city, temperature in °C and description from WeatherInfos, or the Weather_None text
 * when no weather was read; a Button over the whole popup fades it out and destroys it.
 */
using SimpleJSON;
using UnityEngine.UI;

/// <summary>Popup of the current weather; a tap closes it</summary>
public class VtkWeatherPopup : VtkMenu {
    protected override void Build() {
        JSONNode lWeather = WeatherInfos.CurrentWeather;
        AddText(lWeather == null ? LanguageManager.GetValue("Weather_None")
            : lWeather["city"].Value + "\n" + lWeather["temperature"].Value + " °C\n" + lWeather["description"].Value, transform);
        gameObject.AddComponent<Button>().onClick.AddListener(() => StartCoroutine(OnClose()));
    }
}
