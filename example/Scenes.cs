// The scene registry: each scene is built from parts that the area files (Scene<Area>.cs) implement,
// plus a few builder helpers shared by them.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds every prefab part inside one Host.Build call, then ties each scene name to the parts
    /// that make it, run in the listed order. Parts of one scene share objects through Shared, so
    /// whichever part runs first creates them.
    /// </summary>
    public static void RegisterAll()
    {
        Host.Build(() =>
        {
            RoadPrefabs();
            CarPrefabs();
            DrivingPrefabs();
            OnlinePrefabs();
            ServicePrefabs();
        });
        Host.RegisterScene("Demo", () => { DemoRoad(); });
        Host.RegisterScene("1_gameUi", () => { GameUiLevels(); GameUiGarage(); });
        Host.RegisterScene("3_T_mapCity", () => { CityRoad(); CityDriving(); CityServices(); });
        Host.RegisterScene("Online", () => { OnlineRoad(); OnlineLobby(); });
        Host.RegisterScene("StarterScene", () => { StarterBack(); StarterServices(); });
    }

    /// <summary>
    /// A partial method with no implementing file compiles to nothing, and its calls in RegisterAll
    /// are removed with it.
    /// </summary>
    static partial void RoadPrefabs();
    static partial void CarPrefabs();
    static partial void DrivingPrefabs();
    static partial void OnlinePrefabs();
    static partial void ServicePrefabs();

    static partial void DemoRoad();
    static partial void GameUiLevels();
    static partial void GameUiGarage();
    static partial void CityRoad();
    static partial void CityDriving();
    static partial void CityServices();
    static partial void OnlineRoad();
    static partial void OnlineLobby();
    static partial void StarterBack();
    static partial void StarterServices();

    // Extras of the car prefab, called by its builder.
    static partial void CarDriving(GameObject car);
    static partial void CarOnline(GameObject car);

    /// <summary>
    /// SetParent with worldPositionStays false keeps the local position at zero under parent, and a
    /// null or destroyed parent leaves the object at the scene root. A tag that is not defined in
    /// the project makes Unity throw.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (parent) go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    // A UI object: its transform is a RectTransform.
    public static T UI<T>(string name, Transform parent) where T : Component
    {
        var go = Obj(name, parent);
        // The RectTransform added here replaces the plain Transform that Obj made.
        go.AddComponent<RectTransform>();
        return go.AddComponent<T>();
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        var t = UI<Text>(name, parent);
        t.text = text;
        return t;
    }

    // A button with a child "Text" label.
    public static Button Button(string name, Transform parent, string label = "")
    {
        var b = UI<Button>(name, parent);
        // The label child named "Text" is always made, even when empty. The saved-maps row finds
        // it with GetComponentInChildren<Text>.
        Text("Text", b.transform, label);
        return b;
    }

    public static Slider Slider(string name, Transform parent, float value = 0)
    {
        var s = UI<Slider>(name, parent);
        // Callers such as RoadRig attach listeners only after this, so setting the value here
        // fires none. In Slider's default 0 to 1 range, 0.5 is the middle.
        s.value = value;
        return s;
    }

    public static InputField Field(string name, Transform parent, string text = "")
    {
        var f = UI<InputField>(name, parent);
        f.text = text;
        return f;
    }

    public static GameObject Prefab(string path, GameObject go)
    {
        // Paths given here, such as "UI/BlockButton", are the ones that RoadRig and MapList pass
        // to Resources.Load.
        Host.Register(path, go);
        return go;
    }
}
