/*
 * Tests that drive the kiosk through Program the way a user would, checking the lines of
 * Program.Show. Each test's constructor rebuilds the scene. Tap presses buttons and waits 1.5 s
 * after each one, so moves and openings can finish. StartWith rewrites or deletes a
 * StreamingAssets file, rebuilds the scene while the change is in place, then restores the file.
 * Test parallelization is turned off because the tests share the scene, the static instances and
 * the console. The expected names and values come from the project's StreamingAssets files.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class KioskTests {
    /// <summary>
    /// The transform of the running menu manager. Find paths in the tests are relative to it.
    /// </summary>
    private static Transform Menu => BaseApplication.GetInstance().MenuMgr.transform;

    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts on a freshly built scene.
    /// </summary>
    public KioskTests() {
        Program.BuildScene();
    }

    /// <summary>Taps the buttons, 1.5 s apart, and gives what the kiosk shows then</summary>
    private static string Tap(params string[] pNames) {
        foreach (string lName in pNames) {
            Program.Run("tap " + lName);
            // 1.5 s is longer than CameraManager.cGoToDuration of 1 s, so a camera move started by
            // one tap ends before the next tap.
            Program.Run("wait 1.5");
        }
        return Program.Show();
    }

    /// <summary>Starts the kiosk again with a file of StreamingAssets changed, or removed</summary>
    private static void StartWith(string pFile, Func<string, string> pChange = null) {
        // The original text is read before the delete so it can be written back afterwards.
        string lPath = Path.Combine(Application.streamingAssetsPath, pFile), lOriginal = File.ReadAllText(lPath);
        File.Delete(lPath);
        if (pChange != null) {
            // When no change is given, the file stays absent while the scene is built, which tests
            // a missing file.
            File.WriteAllText(lPath, pChange(lOriginal));
        }
        Program.BuildScene();
        // The file is restored after the rebuild, so only the state loaded during BuildScene sees
        // the change.
        File.WriteAllText(lPath, lOriginal);
    }

    private static T Find<T>(string pPath) => Menu.Find(pPath).GetComponent<T>();

    [Fact]
    public void StartShowsTheScreensaverAndTheDate() {
        StringWriter lOutput = new StringWriter();
        // Main reads these lines in order. "tap" with no name prints "No button", "wait" with no
        // number runs no frame, "show" prints the summary and "quit" ends the loop.
        Console.SetIn(new StringReader("tap\nwait\nshow\nquit\n"));
        Console.SetOut(lOutput);
        Program.Main();
        // The output is lowercased before the comparison, so the state name and the French month
        // name match whatever their case.
        Assert.Contains("url: /\nstate: screensaver\ndate: " + DateTime.Now.ToString("HH:mm / d MMMM", new CultureInfo("fr")), lOutput.ToString().ToLower());
    }

    [Fact]
    public void StartOpensTheMenuChoiceElseHome() {
        Assert.Contains("menu VtkMenuChoice(Clone): home | home_office\n", Tap("StartButton"));
        // Once home_office is renamed, the test expects the start button to lead straight to /home
        // instead of the choice menu.
        StartWith("arbo.json", a => a.Replace("home_office", "office"));
        Assert.Contains("url: /home\n", Tap("StartButton"));
    }

    [Fact]
    public void HomeOpensAsPromoteAgainAfterItsFullMenu() {
        Assert.Contains("menu VtkPromoteMenu(Clone): hotel_alpes | home\n", Tap("StartButton", "home"));
        Assert.Contains("state: Navigation\n", Tap("home"));
        Assert.Contains("state: Promote\n", Tap("BackButton"));
    }

    [Fact]
    public void ListsPageTheirFichesAndReopenTheirPage() {
        Tap("StartButton", "home", "home", "hotels", "Next");
        string lShown = Tap("hotel_parc");
        Assert.Contains("hotel_parc\nstate: NavigationDataResult", lShown);
        Assert.DoesNotContain("VtkFicheList", lShown);
        // Going back rebuilds the list at the first entry saved in sSavedFirst. It shows the
        // second page, hotel_parc with a Previous entry, rather than the first page.
        Assert.Contains("VtkFicheList(Clone): hotel_parc | Previous | Map\n", Tap("BackButton"));
        Assert.Contains("NavigationWithMap\n", Tap("BackButton", "bastille_loop"));
    }

    [Fact]
    public void BackGoesUpAndLogoToTheScreensaver() {
        Assert.Contains("url: /menu_choice\n", Tap("StartButton", "home", "BackButton"));
        Assert.Contains("url: /\n", Tap("BackButton"));
        Assert.Contains("url: /\n", Tap("StartButton", "home", "home", "hotels", "Logo"));
    }

    [Fact]
    public void ZonesEndWhereTheStateWantsThem() {
        Tap("StartButton", "home", "home");
        // The tuple checks the zone's size and the button's alpha in one assertion.
        Assert.Equal((new Vector2(0, 1560), 0f), (Find<RectTransform>("MenuZone").sizeDelta, Find<CanvasGroup>("StartButton").alpha));
        Tap("Logo");
        Assert.Equal((new Vector2(0, 0), 1f), (Find<RectTransform>("MenuZone").sizeDelta, Find<CanvasGroup>("StartButton").alpha));
    }

    [Fact]
    public void ANodeWithoutMenuClassIsLoggedAndTheKioskGoesOn() {
        StringWriter lErrors = new StringWriter();
        Console.SetError(lErrors);
        Tap("StartButton", "home", "home", "webcam");
        Assert.Contains("Can't instantiate : webcam : VtkWebcam", lErrors.ToString());
        Assert.Contains("url: /home\n", Tap("BackButton"));
    }

    [Fact]
    public void SetupAppliesTheStyles() {
        Image lBack = Find<Image>("BackButton");
        Assert.Equal((96, 0xE3 / 255f, "Retour", 36), (lBack.sprite.texture.width, lBack.color.r, Find<Text>("BackButton/Text").text, Find<Text>("TimeAndInfoZone/Text").fontSize));
        Assert.False(Menu.Find("BackgroundImageMask/Partners").gameObject.activeSelf);
        Tap("StartButton", "home", "home");
        // Once the home menu is open, the background image is expected to cover its mask, 1440
        // high after rounding.
        Assert.Equal(1440, MathF.Round(Find<RawImage>("BackgroundImageMask/BackgroundImage").rectTransform.sizeDelta.y));
    }

    [Fact]
    public void TheDateNamesTheCityOnlyWhileTheWeatherIsKnown() {
        Assert.EndsWith(DateTime.Now.Year + "\nGrenoble", Find<Text>("TimeAndInfoZone/Text").text);
        StartWith("weather.json");
        // Without weather.json, WeatherInfos.CurrentWeather is null and the text is expected to
        // end at the year, with no city.
        Assert.EndsWith(DateTime.Now.Year.ToString(), Find<Text>("TimeAndInfoZone/Text").text);
    }

    [Fact]
    public void TheWeatherPopupShowsTheWeatherAndClosesOnATap() {
        Assert.Contains("menu VtkWeatherPopup: Grenoble / 8 °C / Ensoleillé\n", Tap("WeatherZone"));
        // Tapping the popup's own object, named VtkWeatherPopup, is expected to close it.
        Assert.DoesNotContain("VtkWeatherPopup", Tap("VtkWeatherPopup"));
        StartWith("weather.json");
        Assert.Contains("menu VtkWeatherPopup: Météo indisponible\n", Tap("WeatherZone"));
    }

    [Fact]
    public void StyleEntriesNameTheValuesOfAStyle() {
        Style lStyle = Style.GetStyle("VertikeasyBreadcrumb");
        Assert.Equal(new Color(0x2A / 255f, 0x7A / 255f, 0xB0 / 255f, 1), lStyle.GetColor(VertikeasyBreadcrumbStyle.IconColor));
        // This style gives no image file for Icon, so GetSprite returns null.
        Assert.Null(lStyle.GetSprite(VertikeasyBreadcrumbStyle.Icon));
    }

    [Fact]
    public void TheMapSwitchResizesTheListFromItsFirstEntry() {
        Tap("StartButton", "home", "home", "hotels", "Map", "Next");
        Assert.Contains("NavigationWithMap\n", Program.Show());
        Assert.Contains(": hotel_bastille | Previous | Next | Map\n", Program.Show());
        Assert.True(Menu.Find("DynamicCompassModule").gameObject.activeSelf);
        // With the map shown, the test expects one entry a page, so Next saved 1 as the first
        // entry. Turning the map off lays four entries a page, and ShowPage(1) rounds down to 1 /
        // 4 * 4 = 0, so the list starts at hotel_alpes.
        Assert.Contains(": hotel_alpes | hotel_bastille | hotel_isere | hotel_gare | Next | Map\n", Tap("Map"));
        Assert.False(Menu.Find("DynamicCompassModule").gameObject.activeSelf);
    }

    [Fact]
    public void TheTransportFicheShowsItsLinesAndSelectsOne() {
        Assert.Contains(new Vector3(0, 1460, 0) + " Basic\nmap: tram_a, tram_b, cable_car", Tap("StartButton", "home", "home", "transports"));
        string lShown = Tap("tram_a");
        Assert.Contains("url: /home/transports\n", lShown);
        Assert.Contains(": transports | > tram_a | tram_b | cable_car\n", lShown);
        Assert.Contains(new Vector3(0, 800, 100) + " Basic\nmap: tram_a", lShown);
        Tap("cable_car");
        Assert.NotNull(Menu.Find("Scroll View/Viewport/VtkWeatherPopup(Clone)"));
        Tap("Logo");
        // Navigating straight to a line's url from the screensaver must not change where the start
        // button leads.
        BaseApplication.GetInstance().MenuMgr.NavigateTo("/home/transports/tram_b");
        Program.Run("wait 1.5");
        Assert.Contains("url: /menu_choice\n", Tap("StartButton"));
    }

    [Fact]
    public void TheCameraStartsAboveTheKioskAndTapsWaitForItsMoves() {
        // The camera's x and z match the application's position (120, 80), which BuildScene sets.
        Assert.Contains(new Vector3(120, 1550, 80) + " Basic", Program.Show());
        Tap("StartButton", "home", "home");
        Program.Run("tap transports");
        // The Back tap then comes 0.8 s into the one-second camera move. The expected url shows it
        // did not take the kiosk up from transports.
        Program.Run("wait 0.8");
        Assert.Contains("url: /home/transports\n", Tap("BackButton"));
        Assert.Contains("url: /home\n", Tap("BackButton"));
    }

    [Fact]
    public void EachNavigationIsRegistered() {
        Tap("StartButton");
        // Each navigation appends a line to statistics.csv; the last line must end with the url
        // just opened.
        Assert.EndsWith(";/menu_choice", File.ReadLines(Path.Combine(Application.persistentDataPath, "statistics.csv")).Last());
    }
}
