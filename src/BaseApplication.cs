using UnityEngine;

/// <summary>The application: finds its managers and modules, loads its data and opens the menus</summary>
public class BaseApplication : MonoBehaviour {
    private static BaseApplication sInstance;

    public CameraManager CameraMgr { get; private set; }
    public Display3D Disp3D { get; private set; }
    public MenuManager MenuMgr { get; private set; }

    public static BaseApplication GetInstance() {
        return sInstance;
    }

    /// <summary>Gets the module of type T of the application, false when it has none</summary>
    public static bool GetModule<T>(out T pModule) {
        pModule = sInstance.GetComponent<T>();
        return pModule != null;
    }

    private void Awake() {
        sInstance = this;
    }

    private void Start() {
        CameraMgr = FindObjectOfType<CameraManager>();
        Disp3D = FindObjectOfType<Display3D>();
        MenuMgr = FindObjectOfType<MenuManager>();

        Config.Load();
        DataManager.Load();
        WeatherInfos.Load();

        MenuMgr.Setup();
        MenuMgr.NavigateTo(MenuMgr.StartArbo);
    }
}
