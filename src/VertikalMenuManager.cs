/*
 * Runs a vertical menu screen whose layout changes with each navigation. NavigateTo filters
 * requests by camera mode and a busy flag, then starts the Navigating coroutine. That coroutine
 * records a statistic and derives a State from the url and the map flag through SetCurrentState.
 * It can also move the camera or show tracks, then plays the layout animation and the menu swap
 * together. CurrentState, displayMap and CurrentUrl are shared by navigation, the back button and
 * the map toggle, so a State must be derived before SwitchStateAnimations reads it. Setup must run
 * before any click or Update, because it resolves the child transforms that everything else uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Management of the menu system for vertikal</summary>
public class VertikalMenuManager : MenuManager {
    /// <summary>The url opened at the start</summary>
    public const string cStartArbo = "/";

    /// <summary>Home Url</summary>
    public const string cStartNavigation = "home";

    /// <summary>If there is offices and departments</summary>
    public const string cOfficeNav = "home_office";

    /// <summary>Start url of the application</summary>
    public const string cStartClickURL = "/menu_choice";

    /// <summary>Duration of the UIAnim</summary>
    public const float cAnimDuration = 0.3f;

    // sizes of the menus
    public static Vector2 sizeWithMap = new Vector2(1, 1);

    /// <summary>
    /// Chosen by CurrentSize when displayMap is false and handed to the open menu's Resize when the
    /// map is toggled. Both sizes are static, so changing one affects every instance.
    /// </summary>
    public static Vector2 sizeWithoutMap = new Vector2(2, 2);

    /// <summary>
    /// Whether the map is shown with the menu. SetCurrentState reads it to pick NavigationWithMap,
    /// VtkMenuList pages and a return to Screensaver switch it off, and SetMapNavigation sets it.
    /// </summary>
    private bool displayMap;

    /// <summary>
    /// Resolved by name in Setup and null until then. If a zone is missing, the first member access
    /// on it (in Setup, InitClicks or SetStyles) throws.
    /// </summary>
    private RectTransform MenuZone;
    private RectTransform WeatherZone;
    private RectTransform TimeAndInfoZone;
    private RectTransform Logo;
    private RectTransform BackButton;
    private RectTransform StartButton;

    /// <summary>
    /// Its sizeDelta is animated for each state, and Update refits BackgroundImage whenever that
    /// size changes.
    /// </summary>
    private RectTransform BackgroundImageMask;
    private RawImage BackgroundImage;

    /// <summary>
    /// Clock text under TimeAndInfoZone, rewritten every frame by UpdateDate.
    /// </summary>
    private Text mDateText;

    /// <summary>
    /// True while a Navigating coroutine runs, and NavigateTo drops requests while it is set, so
    /// one navigation proceeds at a time. Each exit path of Navigating must clear it, or navigation
    /// stays blocked.
    /// </summary>
    private bool mIsNavigating;

    /// <summary>Current menu opened</summary>
    public IMenu<InfosEnum, InfosEnum> currentMenu;

    /// <summary>A office and Department app was found, Office and Department menu is activated</summary>
    private bool mOfficeAndDepartementActive;

    /// <summary>State of the menus</summary>
    public State CurrentState { get; private set; }

    /// <summary>Size of the menu (width, height)</summary>
    public Vector2 CurrentSize => displayMap ? sizeWithMap : sizeWithoutMap;

    /// <summary>
    /// Last mask size seen by Update. It starts at zero, so the first Update with a non-zero mask
    /// size refits the image once.
    /// </summary>
    private Vector2 previousSize;

    /// <summary>
    /// Guards SetMapNavigation while a resize animation plays. The last action of that sequence
    /// clears it, and SetCompassActive waits on it.
    /// </summary>
    private bool isSwitching;

    /// <summary>
    /// Resolves zones, styles the date text, binds button callbacks, applies the style and records
    /// whether a node exists at cOfficeNav. That last result decides whether the start button leads
    /// to the menu choice or straight to /home.
    /// </summary>
    public override void Setup() {
        //Initialize inner variables
        MenuZone = (RectTransform)transform.Find("MenuZone");
        WeatherZone = (RectTransform)transform.Find("WeatherZone");
        TimeAndInfoZone = (RectTransform)transform.Find("TimeAndInfoZone");
        Logo = (RectTransform)transform.Find("Logo");
        BackButton = (RectTransform)transform.Find("BackButton");
        StartButton = (RectTransform)transform.Find("StartButton");
        BackgroundImageMask = (RectTransform)transform.Find("BackgroundImageMask");
        BackgroundImage = BackgroundImageMask.GetComponentInChildren<RawImage>();
        mDateText = transform.Find("TimeAndInfoZone/Text").GetComponent<Text>();

        // Set base UrlStyle
        Style.ApplyOnText("OfficeTxt", mDateText);

        //Bind callbacks
        InitClicks();

        //Sets styles
        SetStyles();

        //Search office
        DataNode office = DataManager.GetInstance().GetNode(cOfficeNav);
        // A non-null node means office and department menus exist. NavigateTo, SetCurrentState and
        // OnBackButtonClick all branch on this.
        mOfficeAndDepartementActive = office != null;
    }

    /// <summary>
    /// Each zone must carry a Button component; for Logo it may sit on a child.
    /// OnTimeAndInfoZoneClick is bound here even though its body is empty.
    /// </summary>
    private void InitClicks() {
        WeatherZone.GetComponent<Button>().onClick.AddListener(OnWeatherClick);
        TimeAndInfoZone.GetComponent<Button>().onClick.AddListener(OnTimeAndInfoZoneClick);
        Logo.GetComponentInChildren<Button>().onClick.AddListener(OnLogoClick);
        BackButton.GetComponent<Button>().onClick.AddListener(OnBackButtonClick);
        StartButton.GetComponent<Button>().onClick.AddListener(OnStartClick);
    }

    public override void NavigateTo(string url) {
        // The compass is hidden as soon as navigation is asked for with the map shown, even if the
        // request is then ignored below.
        if (displayMap) {
            transform.Find("DynamicCompassModule").gameObject.SetActive(false);
        }
        // Requests are dropped while the camera is flying in GoTo mode, aligning with a track or
        // still finishing its alignment, so menus never change during a camera move.
        if (BaseApplication.GetInstance().CameraMgr.Mode == CamMode.GoTo //
        || (BaseApplication.GetInstance().CameraMgr.Mode == CamMode.AlignWithTrack)
        || !BaseApplication.GetInstance().CameraMgr.alignmentCompleted) {
            return;
        }
        Debug.Log("Navigate to : " + url);
        // A request for the current url is ignored unless the current page is a home page. This
        // lets home be entered again, for example to switch into Promote.
        if (url != CurrentUrl || CurrentUrl == "/home_office" || CurrentUrl == "/home") {
            if (!mIsNavigating) {
                //Redirection if no office on startClick
                if (url == cStartClickURL && !mOfficeAndDepartementActive) {
                    NavigateTo("/home");
                    return;
                }
                // A null or empty url falls back to the root, for example the empty parent that
                // OnBackButtonClick computes for /home.
                if (string.IsNullOrEmpty(url)) {
                    url = "/";
                }
                // The flag is set before the coroutine starts, so a second click in the same frame
                // is rejected.
                mIsNavigating = true;
                StartCoroutine(Navigating(url));
            }
        }
    }

    /// <summary>
    /// Carries out one navigation: records the visit, derives the new State, recentres the camera
    /// where needed and handles transport-sheet urls. Then it animates layout and menu together and
    /// only after that commits CurrentUrl.
    /// </summary>
    private IEnumerator Navigating(string url) {
        //Register stat
        if (BaseApplication.GetModule(out StatisticModule statModule)) {
            statModule.RegisterConsultation(url);
        }
        //Store the currentState before changing
        State previous = CurrentState;

        // Set current state
        SetCurrentState(url);

        // Only Screensaver and MenuChoice recentre the camera, and only when a YouAreHerePOI
        // module is present.
        if (CurrentState == State.Screensaver || CurrentState == State.MenuChoice) {
            if (BaseApplication.GetModule(out YouAreHerePOI youarehere)) {
                CameraManager CameraMgr = BaseApplication.GetInstance().CameraMgr;

                // Halfway between the minimum altitude above terrain and the maximum altitude. For
                // example, a minimum of 100 and a maximum of 500 give 100 + (500 - 100) / 2 = 300.
                float defaultAltitude = CameraMgr.minAltitudeAboveTerrain + (CameraMgr.maxAltitude - CameraMgr.minAltitudeAboveTerrain) / 2;

                Vector3 cameraCentre = CameraMgr.CenteringCoordsOn(youarehere.WorldCoordinates, defaultAltitude);
                CameraMgr.GoTo(cameraCentre, moveX: true, CamMode.Basic, true);
            }
        }
        //Create new Menu.
        DataNode lNode = DataManager.GetInstance().GetNode(url);

        //If this is final step of mobility_vertikal ficheTransport
        var urlParts = new List<string>(url.Split('/'));
        // Drops the last segment to get the parent url, so /home/a/b gives /home/a. Both /home and
        // a url without a slash give the empty string.
        urlParts.RemoveAt(urlParts.Count - 1);
        var parentUrl = string.Join('/', urlParts);
        var parentNode = DataManager.GetInstance().GetNode(parentUrl);
        // A parent using the FicheTransport template means this url is a step inside an open
        // transport sheet. The sheet selects the node, the mobility 3D group is replaced by this
        // node's tracks and the camera frames them. No menu swap or state animation runs on this
        // path.
        if (BaseApplication.GetModule(out MobilityModule mobilityModule)) {
            if (parentNode?.Behaviour?.MainTemplate == "FicheTransport_Mobility_Vertikal") {
                // Relies on the name Unity gives an instantiated clone. If no instance is found,
                // the selection is skipped, but tracks and camera still update.
                GameObject Fiche = transform.Find("MenuZone/FicheTransport_Mobility_Vertikal(Clone)")?.gameObject;
                Fiche?.GetComponent<FicheTransport_Mobility_Vertikal>().Select(lNode);
                BaseApplication.GetInstance().Disp3D.HideGroup("mobility");
                // Show track
                List<DataNode> tracksToShow = GetTracksToShow(lNode);
                BaseApplication.GetInstance().Disp3D.ShowData(tracksToShow);
                // Set camera
                CenteringCamera(lNode);
                //show popup if current node isPopupMenu
                if (BaseApplication.GetInstance().MenuMgr.IsPopupMenu(lNode)) {
                    RectTransform parent = transform.Find("Scroll View/Viewport") as RectTransform;
                    IMenu<InfosEnum, InfosEnum> newMenu = BaseApplication.GetInstance().MenuMgr.CreateMenu(lNode, parent);
                    if (newMenu != null) {
                        yield return newMenu.OnOpen();
                    }
                }

                // CurrentUrl is not updated on this path, although CurrentState was already
                // recomputed above.
                mIsNavigating = false;
                yield break;
            }
        }
        // Opening the transport sheet itself shows its tracks and frames them before the normal
        // menu swap.
        if (BaseApplication.GetModule(out mobilityModule)) {
            if (lNode?.Behaviour?.MainTemplate == "FicheTransport_Mobility_Vertikal") {
                // Display 3D
                List<DataNode> tracksToShow = GetTracksToShow(lNode);
                BaseApplication.GetInstance().Disp3D.ShowData(tracksToShow);
                CenteringCamera(lNode);
            }
        }
        //Create Menu
        UIAnim_Group lAnimGroup = new UIAnim_Group();
        // The state layout and the menu close/open sequence run in parallel as one group, and the
        // coroutine waits for both.
        lAnimGroup.AddAnimation(SwitchStateAnimations(previous));
        lAnimGroup.AddAnimation(ManageMenu(url));
        yield return lAnimGroup.DoAnimation();

        // Committed only after the animations, so CurrentUrl still holds the previous url while
        // they play.
        CurrentUrl = url;
        VtkMenuList.ResetSavePage(CurrentUrl);

        //Keep the table, so that it stays selected when exiting the map
        VtkFicheList.ResetSavePage(CurrentUrl);

        // Returning to the screensaver switches the map off, so the next navigation starts without
        // it.
        if (CurrentState == State.Screensaver) {
            displayMap = false;
        }

        mIsNavigating = false;
        // Frees assets that are no longer referenced once the old menu has closed.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Get all the tracks from pNode and its children
    /// </summary>
    private List<DataNode> GetTracksToShow(DataNode pNode) {
        // Depth-first: the node comes before its descendants, which follow in child order. pNode
        // must not be null.
        List<DataNode> lTracks = new List<DataNode>();
        // If node is a track, show it
        if (pNode.MapObject is Track) {
            lTracks.Add(pNode);
        }
        // For all the children, check if they are tracks to show
        for (int index = 0; index < pNode.Children.Count; index++) {
            lTracks.AddRange(GetTracksToShow(pNode.Children[index]));
        }

        return lTracks;
    }

    /// <summary>
    /// Gathers the points of a node and all its descendants, lets the camera compute a centre
    /// covering them and flies there in Basic mode. A null node does nothing.
    /// </summary>
    public static void CenteringCamera(DataNode pNode) {
        if (pNode != null) {
            CameraManager CameraMgr = BaseApplication.GetInstance().CameraMgr;
            Vector3 CameraCentre = CameraMgr.CenteringCoordsOn(GetPointsCamera(pNode));
            CameraMgr.GoTo(CameraCentre, moveX: true, CamMode.Basic);
        }
    }

    public static List<Vector3> GetPointsCamera(DataNode node) {
        // A track adds every point of its path, another map object adds its single world position,
        // and a node without a map object adds nothing. For example, a parent with no object and
        // two POI children yields two points.
        List<Vector3> lPoints = new List<Vector3>();
        if (node.MapObject != null) {
            if (node.MapObject is Track lTrack) {
                lPoints.AddRange(lTrack.Points);
            }
            else {
                lPoints.Add(node.MapObject.WorldCoordinates);
            }
        }
        // go to children
        for (int i = 0; i < node.Children.Count; i++) {
            lPoints.AddRange(GetPointsCamera(node.Children[i]));
        }
        return lPoints;
    }

    /// <summary>
    /// Builds, without running, a sequence that closes the current menu, clears the reference, then
    /// assigns and opens the new one. The assignments are wrapped in actions so they happen at
    /// their place in the sequence, not when the sequence is built.
    /// </summary>
    private UIAnimation ManageMenu(string url) {
        UIAnim_Sequence lAnim = new UIAnim_Sequence();

        //Remove the last Menu
        if (currentMenu != null) {
            lAnim.AddAnimation(new UIAnim_CallCoroutine(currentMenu.OnClose()));
            lAnim.AddAnimation(new UIAnim_CallAction(delegate () { currentMenu = null; }));
        }

        //Create the new one with datamanager
        DataNode lNode = DataManager.GetInstance().GetNode(url);
        if (lNode != null) {
            string MainTemplate = lNode.Behaviour.MainTemplate;
            // In Promote the node is shown with the promote template instead of its own.
            if (CurrentState == State.Promote) {
                MainTemplate = "VtkPromoteMenu";
            }
            IMenu<InfosEnum, InfosEnum> newMenu = CreateMenu(lNode, MenuZone, MainTemplate);
            if (newMenu != null) {
                lAnim.AddAnimation(new UIAnim_CallAction(delegate () { currentMenu = newMenu; }));
                lAnim.AddAnimation(new UIAnim_CallCoroutine(newMenu.OnOpen()));
            }
            else {
                Debug.LogError("Can't instantiate : " + lNode.Name + " : " + lNode.Behaviour.MainTemplate);
            }
        }

        // In MenuChoice a choice menu is built in MenuZone from the same node, which may be null
        // here. Its steps follow any added above, so currentMenu ends on the choice menu.
        if (CurrentState == State.MenuChoice) {
            IMenu<InfosEnum, InfosEnum> newMenu = CreateMenu(lNode, MenuZone, "VtkMenuChoice");
            if (newMenu != null) {
                lAnim.AddAnimation(new UIAnim_CallAction(delegate () { currentMenu = newMenu; }));
                lAnim.AddAnimation(new UIAnim_CallCoroutine(newMenu.OnOpen()));
            }
            else {
                Debug.LogError("Can't instantiate : " + lNode.Name + " : " + lNode.Behaviour.MainTemplate);
            }
        }
        return lAnim;
    }

    /// <summary>
    /// Derives State from the url and displayMap, with branches checked in order. A highlighted
    /// home gives Promote, StartArbo gives Screensaver, and the start url with offices gives
    /// MenuChoice. VtkFicheRando always uses the map, list and service sheets follow displayMap,
    /// and anything else follows displayMap after VtkMenuList turns it off.
    /// </summary>
    private void SetCurrentState(string url) {
        DataNode lNode = DataManager.GetInstance().GetNode(url);
        string lMainTemplate = "";
        if (lNode != null) {
            lMainTemplate = lNode.Behaviour.MainTemplate;
        }

        //check if one node is highlight
        if (url == "/home" || url == "/home_office") {
            //Check only if no highlight actualy on screen and the previous Url was deeper

            if (CurrentState != State.Promote && CurrentUrl.Split('/').Length <= 2) {
                //Check if node is highlight
                List<DataNode> allChild = DataManager.GetInstance().GetNodeAndChildren(url);
                // Reached only when not already in Promote and CurrentUrl has at most one slash.
                // For example, /home splits into two parts, while /home/a splits into three and is
                // skipped. The first returned node whose highlight module has menu set to true
                // switches to Promote.
                for (int i = 0; i < allChild.Count; i++) {
                    if (allChild[i].Behaviour.ModulesNode["highlight"] != null //
                    && allChild[i].Behaviour.ModulesNode["highlight"]["menu"].AsBool) {
                        //first home is highlight -> switch to Promote
                        CurrentState = State.Promote;
                        return;
                    }
                }
            }
        }

        // Reached unless Promote was chosen above. The comparisons are exact string matches.
        if (url == StartArbo) {
            CurrentState = State.Screensaver;
        }
        else if (url == cStartClickURL && mOfficeAndDepartementActive) {
            CurrentState = State.MenuChoice;
        }
        else if (lMainTemplate == "VtkFicheRando") {
            // VtkFicheRando always shows the map layout but leaves displayMap as it was.
            CurrentState = State.NavigationWithMap;
        }
        else if (lMainTemplate == "VtkFicheList" || lMainTemplate == "VtkFicheService") {
            if (displayMap) {
                CurrentState = State.NavigationWithMap;
            }
            else {
                CurrentState = State.NavigationDataResult;
            }
        }
        else {
            // Turning the map off here means the following sheet pages also start without it until
            // the map is toggled again.
            if (lMainTemplate == "VtkMenuList") {
                displayMap = false;
            }
            if (displayMap) {
                CurrentState = State.NavigationWithMap;
            }
            else {
                CurrentState = State.Navigation;
            }
        }
    }

    #region Animations

    /// <summary>
    /// Returns one parallel group that moves and resizes each zone to the fixed layout of
    /// CurrentState over cAnimDuration. None gives an empty group, leaving the layout as it is.
    /// </summary>
    private UIAnimation SwitchStateAnimations(State previous) {
        UIAnim_Group lAnimGroup = new UIAnim_Group();

        switch (CurrentState) {
        case State.None:
            break;
        // Screensaver collapses MenuZone to zero and fades StartButton in. It gives the mask its
        // 1080 by 1920 size, and it is the only state that moves TimeAndInfoZone off 0,0.
        case State.Screensaver:
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, MenuZone, new Vector2(0, 0)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, Logo, new Vector3(0, -810, 0)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, TimeAndInfoZone, new Vector3(0, -390, 0)));
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, TimeAndInfoZone, new Vector2(600, 240)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, WeatherZone, new Vector3(0, 0, 0)));
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, WeatherZone, new Vector2(360, 160)));
            lAnimGroup.AddAnimation(new UIAnim_ChangeAlphaGroup(cAnimDuration, StartButton, 1f));
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, BackgroundImageMask, new Vector2(1080, 1920)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, BackButton, new Vector3(0, -100, 0)));
            break;

        // Same large info and weather boxes as Screensaver, but MenuZone and the mask are 980 tall
        // and the start button is faded out.
        case State.MenuChoice:
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, MenuZone, new Vector2(0, 980)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, Logo, new Vector3(0, -810, 0)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, TimeAndInfoZone, new Vector3(0, 0, 0)));
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, TimeAndInfoZone, new Vector2(600, 240)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, WeatherZone, new Vector3(0, 0, 0)));
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, WeatherZone, new Vector2(360, 160)));
            lAnimGroup.AddAnimation(new UIAnim_ChangeAlphaGroup(cAnimDuration, StartButton, 0f));
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, BackgroundImageMask, new Vector2(1080, 980)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, BackButton, new Vector3(0, -100, 0)));
            break;
        // Promote uses a 1080-tall MenuZone, Logo at -710, an 880-tall mask and BackButton raised
        // to 30 like the navigation states.
        case State.Promote:
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, MenuZone, new Vector2(0, 1080)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, Logo, new Vector3(0, -710, 0)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, TimeAndInfoZone, new Vector3(0, 0, 0)));
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, TimeAndInfoZone, new Vector2(600, 240)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, WeatherZone, new Vector3(0, 0, 0)));
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, WeatherZone, new Vector2(360, 160)));
            lAnimGroup.AddAnimation(new UIAnim_ChangeAlphaGroup(cAnimDuration, StartButton, 0f));
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, BackgroundImageMask, new Vector2(1080, 880)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, BackButton, new Vector3(0, 30, 0)));
            break;
        // The map layout shrinks the info and weather boxes to their small sizes and closes the
        // mask to zero height.
        case State.NavigationWithMap:
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, MenuZone, new Vector2(0, 980)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, Logo, new Vector3(0, -810, 0)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, TimeAndInfoZone, new Vector3(0, 0, 0)));
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, TimeAndInfoZone, new Vector2(200, 80)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, WeatherZone, new Vector3(0, 0, 0)));
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, WeatherZone, new Vector2(180, 80)));
            lAnimGroup.AddAnimation(new UIAnim_ChangeAlphaGroup(cAnimDuration, StartButton, 0f));
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, BackgroundImageMask, new Vector2(1080, 0)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, BackButton, new Vector3(0, 30, 0)));
            break;
        // Both plain navigation states share the tallest MenuZone, 1560, with Logo at -230 and a
        // 360-tall mask.
        case State.Navigation:
        case State.NavigationDataResult:
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, MenuZone, new Vector2(0, 1560)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, Logo, new Vector3(0, -230, 0)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, TimeAndInfoZone, new Vector3(0, 0, 0)));
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, TimeAndInfoZone, new Vector2(600, 240)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, WeatherZone, new Vector3(0, 0, 0)));
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, WeatherZone, new Vector2(360, 160)));
            lAnimGroup.AddAnimation(new UIAnim_ChangeAlphaGroup(cAnimDuration, StartButton, 0f));
            lAnimGroup.AddAnimation(new UIAnim_ChangeSize(cAnimDuration, BackgroundImageMask, new Vector2(1080, 360)));
            lAnimGroup.AddAnimation(new UIAnim_GoToPosition(cAnimDuration, BackButton, new Vector3(0, 30, 0)));
            break;
        }

        return lAnimGroup;
    }

    #endregion Animations

    #region Clicks

    private void OnStartClick() {
        NavigateTo(cStartClickURL);
    }

    /// <summary>
    /// Returns to StartArbo, which SetCurrentState turns into Screensaver.
    /// </summary>
    private void OnLogoClick() {
        NavigateTo(StartArbo);
    }

    /// <summary>
    /// Chooses the back target in order. A highlighted home not yet in Promote enters itself again,
    /// and a home page with office menus goes to the start url. Otherwise the last path segment is
    /// dropped, or StartArbo is used when the url has no slash.
    /// </summary>
    private void OnBackButtonClick() {
        if (CurrentUrl == "/home" || CurrentUrl == "/home_office") {
            //because in this special case of having a highlight in the home menu and not having previously being in it, we need another url managefor when we click on back
            if (CurrentState != State.Promote) {
                List<DataNode> allChild = DataManager.GetInstance().GetNodeAndChildren(CurrentUrl);
                for (int i = 0; i < allChild.Count; i++) {
                    if (allChild[i].Behaviour.ModulesNode["highlight"] != null //
                    && allChild[i].Behaviour.ModulesNode["highlight"]["menu"].AsBool) {
                        //Go back to home
                        NavigateTo(CurrentUrl);
                        return;
                    }
                }
            }
        }
        if (mOfficeAndDepartementActive) {
            if (CurrentUrl == "/home_office" || CurrentUrl == "/home") { //if both menus are active, then back home the menu selection is shown
                NavigateTo(cStartClickURL);
                return;
            }
        }

        // For /home/a the target is /home. For /home it is the empty string, which NavigateTo
        // turns into /.
        if (CurrentUrl.Contains("/")) {
            NavigateTo(CurrentUrl.Substring(0, CurrentUrl.LastIndexOf('/')));
        }
        else {
            NavigateTo(StartArbo);
        }
    }

    private void OnWeatherClick() {
        // Built with no data node and placed directly under this transform rather than in
        // MenuZone, so it does not replace currentMenu.
        IMenu<InfosEnum, InfosEnum> weatherPopup = CreateMenu(null, transform, "VtkWeatherPopup", "VtkWeatherPopup");
        if (weatherPopup != null) {
            StartCoroutine(weatherPopup.OnOpen());
        }
    }

    private void OnTimeAndInfoZoneClick() {
    }

    #endregion Clicks

    public override void UpdateLanguage() {
    }

    /// <summary>
    /// Refreshes the clock every frame, and refits the background image only when the animated mask
    /// size has changed since the last frame.
    /// </summary>
    private void Update() {
        UpdateDate();

        if (BackgroundImageMask.sizeDelta != previousSize) {
            Utils.FitRectTr(BackgroundImage, BackgroundImageMask);
            previousSize = BackgroundImageMask.sizeDelta;
        }
    }

    private void UpdateDate() {
        // Hours and minutes on the first line, then day, month name and year, formatted with the
        // current language's culture. The second pass lower-cases the text and then title-cases
        // it, so the month name is capitalised.
        mDateText.text = DateTime.Now.ToString("HH:mm\nd MMMM yyyy", CultureInfo.GetCultureInfo(LanguageManager.CurrentLanguage));
        mDateText.text = CultureInfo.GetCultureInfo(LanguageManager.CurrentLanguage).TextInfo.ToTitleCase(mDateText.text.ToLower());

        // Display city when weather is available
        if (WeatherInfos.CurrentWeather != null) {
            // The city name is added as a third line only while weather data exists.
            mDateText.text += "\n" + Config.Modules.WeatherModule.OverrideCity;
        }
    }

    /// <summary>
    /// Takes the background texture, sprites, back-button colour and back label from the
    /// VertikalMenu style. A partners sprite that is null hides that image.
    /// </summary>
    private void SetStyles() {
        Style veryko_style = Style.GetStyle("VertikalMenu");

        // Set background image
        BackgroundImage.texture = veryko_style.GetTexture2D(VertikalMenuStyle.backgroundImage, FilterMode.Trilinear, TextureWrapMode.Clamp);
        // Fits the image once here; after that, Update refits whenever the mask changes size.
        Utils.FitRectTr(BackgroundImage, BackgroundImageMask);

        //Back button
        transform.Find("BackButton").GetComponent<Image>().sprite = veryko_style.GetSprite(VertikalMenuStyle.BackButton);
        transform.Find("BackButton").GetComponent<Image>().color = veryko_style.GetColor(VertikalMenuStyle.mainColor);
        transform.Find("BackButton").GetComponentInChildren<Text>().text = LanguageManager.GetValue("Main_Back");

        //Menu
        transform.Find("MenuZone/BackgroundImage").GetComponent<Image>().sprite = veryko_style.GetSprite(VertikalMenuStyle.backgroundMenu);

        //Logo
        transform.Find("Logo").GetComponent<Image>().sprite = veryko_style.GetSprite(VertikalMenuStyle.logo);

        //Partners
        Image partners = transform.Find("BackgroundImageMask/Partners").GetComponent<Image>();
        partners.sprite = veryko_style.GetSprite(VertikalMenuStyle.partners);

        if (partners.sprite == null) {
            partners.gameObject.SetActive(false);
        }
    }

    #region Methods

    /// <summary>
    /// Waits frame by frame until any map switch animation has ended before setting the compass, so
    /// it appears after the layout has settled.
    /// </summary>
    private IEnumerator SetCompassActive(bool value) {
        while (isSwitching) {
            yield return null;
        }
        transform.Find("DynamicCompassModule").gameObject.SetActive(value);
    }

    /// <summary>
    /// Switch the display of the map during navigation
    /// </summary>
    public void SwitchMapNavigation() {
        // Ignored while a switch is animating. The compass is hidden at once when leaving the map,
        // and shown only after the switch when entering it.
        if (isSwitching) {
            return;
        }
        if (displayMap) {
            transform.Find("DynamicCompassModule").gameObject.SetActive(false);
        }
        SetMapNavigation(!displayMap);
        // Read after the call, so this is the new value of the flag.
        if (displayMap) {
            StartCoroutine(SetCompassActive(true));
        }
    }

    /// <summary>
    /// Set the MapNavigation on active
    /// </summary>
    public void SetMapNavigation(bool isActive) {
        // Only an IResizable menu gets a new State and an animation. For any other menu just the
        // flag changes, and the layout follows on the next navigation.
        if (currentMenu is IResizable lResizable) {
            if (isSwitching) {
                return;
            }
            isSwitching = true;
            displayMap = isActive;
            State previous = CurrentState;
            SetCurrentState(CurrentUrl);
            // If the toggle does not change the State, nothing animates and the guard is released
            // at once. For example, a VtkFicheRando page stays NavigationWithMap either way.
            if (previous != CurrentState) {
                UIAnim_Sequence lMainGroup = new UIAnim_Sequence();
                UIAnim_Group lAnimGroup = new UIAnim_Group();
                IEnumerator lEnum = lResizable.Resize(CurrentSize, cAnimDuration);
                lAnimGroup.AddAnimation(new UIAnim_CallCoroutine(lEnum));
                lAnimGroup.AddAnimation(SwitchStateAnimations(previous));
                lMainGroup.AddAnimation(lAnimGroup);
                // Resize and layout run together, and the guard is released only after both have
                // finished.
                lMainGroup.AddAnimation(new UIAnim_CallAction(delegate () { isSwitching = false; }));
                StartCoroutine(lMainGroup.DoAnimation());
            }
            else {
                isSwitching = false;
            }
        }
        else {
            displayMap = isActive;
        }
    }

    /// <summary>
    /// Different states of MainScene
    /// </summary>
    public enum State {
        /// <summary>
        /// Default before the first navigation. It produces no layout animation.
        /// </summary>
        None,
        Screensaver,
        MenuChoice,
        Promote,
        Navigation,
        NavigationDataResult,
        NavigationWithMap,
    }

    #endregion Methods
}
