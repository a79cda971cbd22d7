// Scene "1_gameUi" garage part, and the car, rims, tire, decals, interiors and wheel textures prefabs.
using System.Reflection;
using ch.sycoforge.Decal;
using Edelweiss.DecalSystem.Example;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The car paths in the garage's order (MainMenuScript.CarRes), read from the script's own Awake.
    public static string[] CarPaths;

    /// <summary>
    /// A new Standard-shader material, named as given.
    /// </summary>
    static Material Mat(string name) => new Material(Shader.Find("Standard")) { name = name };

    /// <summary>
    /// One material is made per name, in order. Car relies on sharedMaterials[0] being the first
    /// name passed.
    /// </summary>
    static MeshRenderer Rend(string name, Transform parent, params string[] mats)
    {
        var r = Add<MeshRenderer>(name, parent);
        r.sharedMaterials = System.Array.ConvertAll(mats, Mat);
        return r;
    }

    static partial void CarPrefabs()
    {
        // The script is constructed directly and its private Awake is invoked by reflection, only
        // to read CarRes. A failure other than the NullReferenceException caught below propagates.
        var m = new MainMenuScript();
        try { typeof(MainMenuScript).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m, null); }
        // Awake fills CarRes, then fails spawning the car: no car is registered yet.
        catch (TargetInvocationException e) when (e.InnerException is System.NullReferenceException) { }
        // CarRig reads this array as the spawnable cars, and the online lobby takes CarPaths[0] as
        // the other player's car.
        CarPaths = m.CarRes;
        // One layout; each path gets its own copy, named (and saved) as the car of that path.
        var car = Car();
        foreach (var p in CarPaths)
        {
            var c = Object.Instantiate(car);
            // The name drops the first seven characters of the path and is stored both as the
            // object name and as ColorPickerTester.CarName. A path shorter than seven characters
            // throws.
            c.name = c.GetComponent<ColorPickerTester>().CarName = p.Substring(7);
            Prefab(p, c);
        }
        // The template is removed once every path has its own copy.
        Object.DestroyImmediate(car);

        // Rims RedyRim/Rim_1 to Rim_21, each with a Disk child renderer.
        for (int i = 1; i <= 21; i++)
        {
            var rim = Rend("Rim_" + i, null, "Rim");
            Rend("Disk", rim.transform, "Disk");
            Prefab("RedyRim/Rim_" + i, rim.gameObject);
        }
        Prefab("RedyRim/low_poly_wheel", Rend("low_poly_wheel", null, "Wheel").gameObject);

        // A tire: the side ring of 192 vertices around the axle (x), inner and outer edges.
        var tire = Obj("tire");
        var side = Add<MeshFilter>("Side", tire.transform);
        var v = new Vector3[192];
        for (int i = 0; i < v.Length; i++)
        {
            // The angle steps by pi/24, so 48 points make a full turn. The radius is 0.3 for i
            // 0–47 and 96–143, and 0.35 for 48–95 and 144–191. For example, i = 12 gives a = pi/2
            // and r = 0.3, which is the point (-0.1, 0.3, 0).
            float a = i * Mathf.PI / 24, r = i / 48 % 2 == 0 ? 0.3f : 0.35f;
            // The first 96 vertices form the face at x = -0.1 and the rest the face at x = 0.1.
            // Each face has an inner ring and an outer ring.
            v[i] = new Vector3(i < 96 ? -0.1f : 0.1f, r * Mathf.Sin(a), r * Mathf.Cos(a));
        }
        // The mesh gets vertices only, with no triangles.
        side.sharedMesh = new Mesh { name = "TireSide", vertices = v };
        side.gameObject.AddComponent<MeshRenderer>().material = Mat("Tire");
        Prefab("tire", tire);

        var decals = Obj("CarDecals");
        var upd = decals.AddComponent<RuntimeDecalsUpdater>();
        upd.a_Projector = new DS_DecalProjector[4];
        for (int i = 0; i < 4; i++)
        {
            upd.a_Projector[i] = Add<DS_DecalProjector>("Decal" + i, decals.transform);
            // All four decal projectors start at zero scale.
            upd.a_Projector[i].transform.localScale = Vector3.zero;
        }
        Prefab("CarDecals", decals);

        // Five interiors, Interior000 to Interior004.
        for (int i = 0; i < 5; i++)
        {
            var inter = Add<InteriorScript>("Interior00" + i);
            foreach (var f in new[] { "CameraPos", "RPM", "Speed", "Steer", "CameraTarget" })
                typeof(InteriorScript).GetField(f).SetValue(inter, Obj(f, inter.transform));
            foreach (var f in new[] { "LeftHand", "RightHand", "Leftleg", "rightLeg", "LeftThigh", "RightThigh", "LeftShoulder", "RightShoulder" })
                typeof(InteriorScript).GetField(f).SetValue(inter, Obj(f, inter.transform).transform);
            Prefab("Interiors/Interior00" + i, inter.gameObject);
        }
        // Ten tire textures and eight brake textures, numbered from 1.
        for (int i = 1; i <= 10; i++) Host.Register("TireAndDisk/Tire_" + i, new Texture2D(64, 64) { name = "Tire_" + i });
        for (int i = 1; i <= 8; i++) Host.Register("TireAndDisk/brake_" + i, new Texture2D(64, 64) { name = "brake_" + i });
    }

    // Plate: holder (hidden with its bumper) > "Canvas" > the four texts.
    static Text[] Plate(string name, Transform parent)
    {
        // The four texts are returned in the order NumberAR, NumberEN, CharAR, CharEN, and the
        // plate deconstructions in Car rely on that order.
        var c = Obj("Canvas", Obj(name, parent).transform).transform;
        return new[] { Text("NumberAR", c), Text("NumberEN", c), Text("CharAR", c), Text("CharEN", c) };
    }

    static GameObject Car()
    {
        var car = Obj("Car");
        var rcc = car.AddComponent<RCCCarControllerV2>();
        var cpt = car.AddComponent<ColorPickerTester>();
        var ct = car.AddComponent<CarTexts>();
        var dcm = car.AddComponent<DecalCarManager>();
        var ch = Obj("Chassis", car.transform);
        // The chassis must be set before CarOnline runs, because that method adds its collider to
        // rcc.chassis.
        rcc.chassis = ch;
        var body = Obj("Body", ch.transform);
        // The FT and RT markers sit 0.4 up and 2.2 units ahead of and behind the body origin.
        Obj("FT", body.transform).transform.localPosition = new Vector3(0, 0.4f, 2.2f);
        Obj("RT", body.transform).transform.localPosition = new Vector3(0, 0.4f, -2.2f);
        var mesh = Rend("BodyMesh", body.transform, "CarPaint");
        mesh.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Body" };
        cpt.CarBody = body;
        cpt.CarBodyMehs = mesh.gameObject;
        var win = Rend("Windows", body.transform, "RearLight", "GeneralWindows");
        cpt.CarWindwosBody = win.gameObject;
        // Index 0 is the "RearLight" material, because Rend keeps the order of its names.
        cpt.RearLightMat = win.sharedMaterials[0];
        rcc.headLights = new Light[5];
        for (int i = 0; i < 5; i++)
        {
            rcc.headLights[i] = Add<Light>("HeadLight" + i, ch.transform);
            // Of the five head lights, all but the first also get a lens renderer.
            if (i > 0) rcc.headLights[i].gameObject.AddComponent<MeshRenderer>().material = Mat("Lens");
        }
        ct.FrontText = Text("FrontText", ch.transform);
        ct.RearText = Text("RearText", ch.transform);
        var f = Plate("FrontPlate", ch.transform);
        (ct.FrontCarNumberAR, ct.FrontCarNumberEN, ct.FrontCarCharAR, ct.FrontCarCharEN) = (f[0], f[1], f[2], f[3]);
        var r = Plate("RearPlate", ch.transform);
        (ct.rearCarNumberAR, ct.rearCarNumberEN, ct.rearCarCharAR, ct.rearCarCharEN) = (r[0], r[1], r[2], r[3]);
        dcm.IsDeBumber = true;

        // Wheels front-left, front-right, rear-left, rear-right: a collider and a model transform each.
        var cols = Obj("WheelColliders", car.transform).transform;
        var models = Obj("WheelModels", car.transform).transform;
        var w = new WheelCollider[4];
        var t = new Transform[4];
        string[] names = { "FL", "FR", "RL", "RR" };
        for (int i = 0; i < 4; i++)
        {
            w[i] = Add<WheelCollider>(names[i], cols);
            w[i].gameObject.AddComponent<RCCWheelCollider>();
            // Even i is left (-0.8) and odd i is right (0.8); i below 2 is front (1.3) and the
            // rest are rear (-1.3). So i = 2, RL, sits at (-0.8, 0.35, -1.3).
            w[i].transform.localPosition = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0.35f, i < 2 ? 1.3f : -1.3f);
            t[i] = Obj(names[i], models).transform;
            // Each model takes its collider's local position. Both parent objects are children of
            // the car created without positions.
            t[i].localPosition = w[i].transform.localPosition;
        }
        (rcc.FrontLeftWheelCollider, rcc.FrontRightWheelCollider, rcc.RearLeftWheelCollider, rcc.RearRightWheelCollider) = (w[0], w[1], w[2], w[3]);
        (rcc.FrontLeftWheelTransform, rcc.FrontRightWheelTransform, rcc.RearLeftWheelTransform, rcc.RearRightWheelTransform) = (t[0], t[1], t[2], t[3]);
        // The driving and network parts are added to the template, so they are copied into every
        // registered car.
        CarDriving(car);
        CarOnline(car);
        return car;
    }
}

public static partial class Scenes
{
    /// <summary>
    /// An Image panel that stays inactive unless on is true.
    /// </summary>
    static GameObject Panel(string name, Transform parent, bool on = false)
    {
        var p = UI<Image>(name, parent).gameObject;
        p.SetActive(on);
        return p;
    }

    static partial void GameUiGarage()
    {
        var cam = MainCamera();
        cam.GetComponent<Camera>().fieldOfView = 30;
        Obj("protected", cam.transform);
        var mm = cam.AddComponent<MainMenuScript>();
        var md = cam.AddComponent<MenuDecalManagers>();
        var orbit = cam.AddComponent<UltimateOrbitCamera>();
        (orbit.minDistance, orbit.maxDistance) = (4.5f, 6.66f);
        orbit.target = Obj("SpoinPointxmx").transform;
        orbit.target.position = new Vector3(0, 0.6f, 0);
        mm.MySpownPoint = Obj("SpownPoint");
        Add<EasyDecal>("FloorDecal").gameObject.AddComponent<DecalUpdate>();

        var ui = Obj("GarageCanvas").transform;
        mm.MainMenu = Panel("MainMenu", ui, true);
        mm.Options = Panel("Options", ui);
        mm.OptionsEn = Panel("OptionsEn", ui);
        mm.CarEditor = Panel("CarEditor", ui, true);
        mm.NewMaps = Shared("NewMaps");
        // Sixteen inactive panels are assigned by field name. Later lines parent pickers, sliders
        // and buttons under them, so this loop must come first.
        foreach (var f in new[] { "editMenu", "DriftMenu", "wheelsChange", "CarColrChange", "wheelShabe", "wheelsColor", "BackTexture",
            "wheelsSus", "onlineOffLine", "TextingMainMenu", "LightColor", "DecalsMenu", "TextOnGlassMenu",
            "LeasenMenu", "levelSelector", "TextureSelextor" })
            typeof(MainMenuScript).GetField(f).SetValue(mm, Panel(f, ui));
        // DecalsMenu1 starts active and holds the four decal slots.
        mm.DecalsMenu1 = Panel("DecalsMenu1", ui, true);
        mm.CarColorPaker = Obj("CarColorPaker", mm.CarColrChange.transform);
        mm.CarColorPaker.AddComponent<HSVPicker>();
        mm.GlassColorP = Add<HSVPicker>("GlassColorPicker", mm.wheelsColor.transform);
        mm.decalPicker = Add<HSVPicker>("DecalPicker", mm.DecalsMenu.transform);
        mm.TextWindowsPicker = Add<HSVPicker>("TextWindowsPicker", mm.TextOnGlassMenu.transform).gameObject;
        mm.RimsPaker = Add<HSVPicker>("RimsPaker", mm.wheelsChange.transform).gameObject;
        md.DecalSlots = new Image[4];
        for (int i = 0; i < 4; i++) md.DecalSlots[i] = UI<Image>("Slot" + i, mm.DecalsMenu1.transform);
        md.Stickers = new Sprite[8];
        for (int i = 0; i < 8; i++) md.Stickers[i] = new Sprite { name = "Sticker" + i };

        mm.DriftSlider = Slider("DriftSlider", mm.DriftMenu.transform, 0.5f);
        mm.GearToggle = UI<Toggle>("GearToggle", mm.DriftMenu.transform);
        mm.FrontSus = Slider("FrontSus", mm.wheelsSus.transform, 0.3f);
        // Slider changes pass their float value straight to SusFront and SusRear.
        mm.FrontSus.onValueChanged.AddListener(mm.SusFront);
        mm.RearSus = Slider("RearSus", mm.wheelsSus.transform, 0.3f);
        mm.RearSus.onValueChanged.AddListener(mm.SusRear);
        mm.WheelsTypeButtons = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            // The copy gives each button its own number, 0 to 6. Each click sets the wheel type
            // and then its default button.
            int n = i;
            var b = Button("WheelType" + i, mm.wheelShabe.transform);
            b.gameObject.AddComponent<Image>();
            b.onClick.AddListener(() => { mm.SetWheelsType(n); mm.SetDeffultWheelButton(n); });
            mm.WheelsTypeButtons[i] = b.gameObject;
        }
        mm.TireSmokeButton = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            // Smoke colors are numbered from 1 while the array is indexed from 0. So
            // TireSmokeButton[0] is "Smoke1", which calls ChangeTireSmokeColor(1).
            int n = i + 1;
            var b = Button("Smoke" + n, mm.wheelsChange.transform);
            b.gameObject.AddComponent<Outline>();
            b.onClick.AddListener(() => mm.ChangeTireSmokeColor(n));
            mm.TireSmokeButton[i] = b.gameObject;
        }
        mm.FrontWindows = Text("FrontWindowsText", mm.TextOnGlassMenu.transform);
        mm.RearWindows = Text("RearWindowsText", mm.TextOnGlassMenu.transform);
        var lm = mm.LeasenMenu.transform;
        (mm.rearCarNumberAR, mm.rearCarNumberEN, mm.rearCarCharAR, mm.rearCarCharEN) = (Text("PlateNumberAR", lm), Text("PlateNumberEN", lm), Text("PlateCharAR", lm), Text("PlateCharEN", lm));
        mm.NextB = Button("NextCar", ui, ">");
        mm.NextB.onClick.AddListener(mm.Next);
        mm.BackB = Button("BackCar", ui, "<");
        mm.BackB.onClick.AddListener(mm.Backsx);
        var fb = Button("FrontBumber", mm.editMenu.transform);
        // The same FronBumber method serves both buttons: 2 for the front and 3 for the rear.
        fb.onClick.AddListener(() => mm.FronBumber(2));
        mm.FrontBumber = fb.gameObject;
        var rb = Button("RearBumber", mm.editMenu.transform);
        rb.onClick.AddListener(() => mm.FronBumber(3));
        mm.RearBumber = rb.gameObject;
    }
}
