// Scene parts of the road builder (RoadSystem) in "Demo", "3_T_mapCity" and "Online", the saved maps list
// (LevelsManG) with the scene fades (LoadLevel) and back key, and the prefabs under "Road/" and "UI/".
using System.Linq;
using RoadSystem;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void RoadPrefabs()
    {
        RoadBlock("Start_Road-block", 0, false, false, new Vector3(0, 0, 10));
        RoadBlock("Road_Straight", 0, false, false, new Vector3(0, 0, 10));
        RoadBlock("Road_Ramp", 0, true, false, new Vector3(0, 0, 10));
        RoadBlock("Road_Curve", 90, false, true, new Vector3(5, 0, 5));
        var b = Button("BlockButton", null);
        b.gameObject.AddComponent<BlockRef>();
        Prefab("UI/BlockButton", b.gameObject);

        // A saved maps row: the label shows the name; the row loads, EditBt edits, DeleteBt deletes.
        var row = Button("LevelsButton", null);
        var lb = row.gameObject.AddComponent<LevelsButtons>();
        lb.MapNmae = row.GetComponentInChildren<Text>();
        lb.EditBt = Button("EditBt", row.transform, "Edit");
        lb.DeleteBt = Button("DeleteBt", row.transform, "Delete");
        row.onClick.AddListener(lb.LoadMap);
        lb.EditBt.onClick.AddListener(lb.EditMap);
        lb.DeleteBt.onClick.AddListener(lb.DeleteKey);
        Prefab("UI/LevelsButton", row.gameObject);
    }

    // A block: first child holds the (blank) mesh, child "end" is where the next block starts.
    static void RoadBlock(string name, float angleD, bool rotate, bool flip, Vector3 end)
    {
        var go = Obj(name);
        var b = go.AddComponent<Block>();
        b.AngleD = angleD;
        b.canBeRotated = rotate;
        b.canBeFlipped = flip;
        Add<MeshRenderer>("Mesh", go.transform).material = new Material(Shader.Find("Standard"));
        Obj("end", go.transform).transform.localPosition = end;
        Prefab("Road/" + name, go);
    }

    // The builder with its orbit camera and editing UI.
    static BuilderUI RoadRig()
    {
        var uoc = Add<UltimateOrbitCamera>("OrbitCamera");
        var cam = Add<BuilderCamera>("BuilderCamera");
        cam.uoc = uoc;
        var canvas = Obj("BuilderCanvas").transform;
        var rb = Add<RoadBuilder>("RoadBuilder");
        rb.startingPoint = Obj("StartingPoint").transform;
        rb.cam = cam;
        var ui = rb.gameObject.AddComponent<BuilderUI>();
        ui.builder = rb;
        ui.blockButton = Resources.Load<GameObject>("UI/BlockButton");
        ui.scrollView = Obj("BlockList", canvas).transform;
        ui.mNameInput = Field("MapName", canvas);
        ui.flipButton = Button("Flip", canvas, "Flip");
        ui.slider = Slider("Angle", canvas, 0.5f);
        ui.slider.onValueChanged.AddListener(v => ui.UpdateAngle());
        ui.undoButton = Button("Undo", canvas, "Undo");
        ui.undoButton.onClick.AddListener(ui.Undo);
        return ui;
    }

    static partial void DemoRoad()
    {
        var ui = RoadRig();
        var cam = ui.builder.cam.gameObject;
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<GoBackScript>();
        var canvas = ui.scrollView.parent;
        Button("Redo", canvas, "Redo").onClick.AddListener(ui.Redo);
        Button("Delete", canvas, "Delete").onClick.AddListener(ui.DeleteBlock);
        Button("Save", canvas, "Save").onClick.AddListener(ui.Save);
        foreach (var n in new[] { "Road_Straight", "Road_Ramp", "Road_Curve" })
            Button("Add_" + n, canvas, n).onClick.AddListener(() => ui.AddBlock(n));
    }

    // The saved maps list on panel `go`.
    static LevelsManG MapList(GameObject go)
    {
        var lm = go.AddComponent<LevelsManG>();
        lm.levelsManG = lm;
        lm.LevelsButton = Resources.Load<GameObject>("UI/LevelsButton");
        lm.LevelsParint = Obj("LevelsParint", go.transform);
        return lm;
    }

    static partial void GameUiLevels()
    {
        var cam = MainCamera();
        var fade = cam.AddComponent<LoadLevel>();
        fade.FadeOut = new Texture2D(1, 1);
        cam.AddComponent<GoBackScript>();
        var lm = MapList(Shared("NewMaps"));
        var b = Button("NewMap", lm.transform, "New map");
        b.onClick.AddListener(lm.CreateMap);
        b.onClick.AddListener(() => fade.LevelLoaders("Demo"));
    }

    static partial void CityRoad()
    {
        RoadRig();
    }

    static partial void OnlineRoad()
    {
        RoadRig();
        NetObject();
        var lm = MapList(Shared("MapSelect"));
        lm.MapSelect = lm.gameObject;
        lm.creatMenu = Shared("creatMenu");
        lm.creatMenu.SetActive(false);
    }

    static partial void StarterBack()
    {
        MainCamera().AddComponent<LoadLevel>().FadeOut = new Texture2D(1, 1);
    }

    // A scene object that another area's part may make too: found by tag, or by name (inactive ones
    // included), else made here.
    public static GameObject Shared(string name, string tag = null)
    {
        var g = tag != null ? GameObject.FindWithTag(tag)
            : Host.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject).FirstOrDefault(x => x.name == name);
        return g ?? Obj(name, null, tag);
    }

    // The Online scene's network object (tagged "TrafficCar", with a PhotonView), shared by the scene's parts.
    public static GameObject NetObject()
    {
        var g = Shared("TrafficCar", "TrafficCar");
        if (!g.GetComponent<NetWearkManegar>())
        {
            g.AddComponent<PhotonView>();
            g.AddComponent<NetWearkManegar>();
        }
        return g;
    }

    // The scene's main camera (tagged "MainCamera", with a Camera), shared by the scene's parts.
    public static GameObject MainCamera()
    {
        var g = Shared("Main Camera", "MainCamera");
        if (!g.GetComponent<Camera>()) g.AddComponent<Camera>();
        return g;
    }
}
