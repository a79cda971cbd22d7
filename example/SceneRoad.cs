// Scene "Demo": the road builder (RoadSystem), and the road block prefabs under "Road/".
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

    static partial void DemoRoad()
    {
        var start = Obj("StartingPoint");
        var uoc = Add<UltimateOrbitCamera>("OrbitCamera");
        var cam = Add<BuilderCamera>("BuilderCamera");
        cam.uoc = uoc;
        cam.gameObject.tag = "MainCamera";
        cam.gameObject.AddComponent<Camera>();

        var canvas = Obj("Canvas").transform;
        var rb = Add<RoadBuilder>("RoadBuilder");
        rb.startingPoint = start.transform;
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
        Button("Redo", canvas, "Redo").onClick.AddListener(ui.Redo);
        Button("Delete", canvas, "Delete").onClick.AddListener(ui.DeleteBlock);
        Button("Save", canvas, "Save").onClick.AddListener(ui.Save);
        foreach (var n in new[] { "Road_Straight", "Road_Ramp", "Road_Curve" })
            Button("Add_" + n, canvas, n).onClick.AddListener(() => ui.AddBlock(n));
    }
}
