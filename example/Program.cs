/*
 * Builds a kiosk scene out of GameObjects that carry the application's components, then drives it
 * with text commands. Main builds the scene once and passes each console line to Run until Run
 * returns false. BuildScene destroys the roots kept in sRoots and builds new ones, so callers such
 * as the tests can rebuild at any time; it then runs frames for one second. Run taps a button by
 * name, runs frames for some seconds, or prints the summary from Show, which walks the transform
 * trees of every root.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Plays Unity's part: builds the kiosk's scene, runs its frames and takes typed commands</summary>
public static class Program {
    /// <summary>
    /// Top-level objects of the current scene. Walk starts from them, and BuildScene destroys them
    /// before it builds anew.
    /// </summary>
    private static readonly List<GameObject> sRoots = new List<GameObject>();

    public static void Main() {
        BuildScene();
        // A null from ReadLine at the end of input becomes "quit", so the loop ends when input
        // runs out.
        while (Run(Console.ReadLine() ?? "quit")) {
        }
    }

    /// <summary>Builds the scene of the kiosk in place of the previous one, and runs its first second</summary>
    public static void BuildScene() {
        sRoots.ForEach(GameObject.Destroy);
        sRoots.Clear();
        // BaseApplication.GetModule calls GetComponent on this object, so the modules must sit
        // here, beside BaseApplication.
        sRoots.Add(new GameObject("Application", typeof(BaseApplication), typeof(Display3D), typeof(StatisticModule), typeof(YouAreHerePOI), typeof(MobilityModule)));
        sRoots[0].transform.localPosition = new Vector3(120, 0, 80);
        sRoots.Add(new GameObject("Camera", typeof(CameraManager)));
        GameObject lMenu = new GameObject("Menu", typeof(RectTransform), typeof(VertikalMenuManager));
        sRoots.Add(lMenu);
        // Show finds TimeAndInfoZone by name under the menu, and the tests find paths such as
        // BackButton/Text, so these names and this nesting matter.
        Add(Add(lMenu, "MenuZone"), "BackgroundImage", typeof(Image));
        Add(lMenu, "WeatherZone", typeof(Button));
        Add(Add(lMenu, "TimeAndInfoZone", typeof(Button)), "Text", typeof(Text));
        Add(lMenu, "Logo", typeof(Image), typeof(Button));
        Add(Add(lMenu, "BackButton", typeof(Button), typeof(Image)), "Text", typeof(Text));
        Add(lMenu, "StartButton", typeof(Button), typeof(CanvasGroup));
        GameObject lMask = Add(lMenu, "BackgroundImageMask");
        Add(lMask, "BackgroundImage", typeof(RawImage));
        Add(lMask, "Partners", typeof(Image));
        Add(lMenu, "DynamicCompassModule").SetActive(false);
        Add(Add(lMenu, "Scroll View"), "Viewport");
        // Runs frames for one second of game time, so the scene has started before the first
        // command.
        Run("wait 1");
    }

    private static GameObject Add(GameObject pParent, string pName, params Type[] pComponents) {
        // Every child gets a RectTransform ahead of the requested components.
        GameObject lObject = new GameObject(pName, pComponents.Prepend(typeof(RectTransform)).ToArray());
        lObject.transform.SetParent(pParent.transform);
        return lObject;
    }

    /// <summary>Runs a typed command; false for quit</summary>
    public static bool Run(string pLine) {
        // Splits at the first space only, and appends "" so lWords[1] always exists. For example,
        // "show" gives ["show", ""] and "tap Scroll View" gives ["tap", "Scroll View", ""].
        string[] lWords = pLine.Trim().Split(' ', 2).Append("").ToArray();
        if (lWords[0] == "tap") {
            // Takes the first object in Walk's depth-first order that has this name, is active in
            // the hierarchy and has a Button. Inactive or button-less objects with the same name
            // are skipped.
            Button lButton = Walk().Where(t => t.gameObject.name == lWords[1] && t.gameObject.activeInHierarchy).Select(t => t.GetComponent<Button>()).FirstOrDefault(b => b != null);
            if (lButton == null) {
                Console.WriteLine("No button " + lWords[1]);
            }
            lButton?.onClick.Invoke();
        }
        else if (lWords[0] == "wait") {
            // A missing or unparsable number leaves lSeconds at 0, so no frame runs. The invariant
            // culture makes "1.5" parse in any locale.
            float.TryParse(lWords[1], CultureInfo.InvariantCulture, out float lSeconds);
            // Runs frames until the summed deltaTime reaches lSeconds, so the number of frames
            // depends on the frame time.
            for (float lTime = 0; lTime < lSeconds; lTime += Time.deltaTime) {
                MonoBehaviour.RunFrame();
            }
        }
        else if (lWords[0] != "quit") {
            Console.WriteLine(lWords[0] == "show" ? Show() : "Commands: tap NAME, wait SECONDS, show, quit");
        }
        return lWords[0] != "quit";
    }

    private static IEnumerable<Transform> Walk(Transform pRoot = null) {
        // Pre-order walk: each transform comes before its children. With no root, the walks of all
        // sRoots are chained in order.
        return pRoot == null ? sRoots.SelectMany(r => Walk(r.transform)) : pRoot.Cast<Transform>().SelectMany(Walk).Prepend(pRoot);
    }

    private static string Texts(Transform pRoot) {
        // Objects without a Text are dropped. Line breaks inside a text become " / " so each menu
        // stays on one output line.
        return string.Join(" | ", Walk(pRoot).Select(t => t.GetComponent<Text>()?.text.Replace("\n", " / ")).Where(s => s != null));
    }

    /// <summary>The url, state, date, open menus, camera and map objects shown, a line each</summary>
    public static string Show() {
        BaseApplication lApplication = BaseApplication.GetInstance();
        // The cast requires the menu manager to be a VertikalMenuManager.
        VertikalMenuManager lMenu = (VertikalMenuManager)lApplication.MenuMgr;
        // Any object with a component of type IMenu<InfosEnum, InfosEnum> counts as a menu and
        // gives one line.
        return $"url: {lMenu.CurrentUrl}\nstate: {lMenu.CurrentState}\ndate: {Texts(lMenu.transform.Find("TimeAndInfoZone"))}\n"
            + string.Concat(Walk().Where(t => t.GetComponent<IMenu<InfosEnum, InfosEnum>>() != null).Select(m => $"menu {m.gameObject.name}: {Texts(m)}\n"))
            + $"camera: {lApplication.CameraMgr.transform.localPosition} {lApplication.CameraMgr.Mode}\nmap: {string.Join(", ", lApplication.Disp3D.Shown.Select(n => n.Name))}";
    }
}
