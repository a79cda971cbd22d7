// Scene "3_T_mapCity" driving part (map and traffic, weather, game over, pause, gears, radio, cameras,
// timed objects), the maps, road textures and traffic car prefabs, and what the car needs to drive there.
using System.Reflection;
using RootMotion.Demos;
using RootMotion.FinalIK;
using ThirdPersonCamera;
using UnityEngine;
using UnityEngine.Audio;
using UnityStandardAssets.Utility;

public static partial class Scenes
{
    /// <summary>
    /// The field is looked up on the object's runtime type, public or non-public. A name that is
    /// not found makes GetField return null, and the SetValue call then throws.
    /// </summary>
    static void SetField(object o, string name, object v)
    {
        o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, v);
    }

    /// <summary>
    /// Returns the object it deactivates, so it can wrap a creation inline, as Off(Obj("X")).
    /// </summary>
    static GameObject Off(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Registers ten map prefabs under NewMaps/, ten 64x64 road textures under RoadTextures/, and
    /// one traffic car with a box collider and AI_Triggers.
    /// </summary>
    static partial void DrivingPrefabs()
    {
        foreach (var n in new[] { "Desert_Level", "CityPrefap", "New_City_Update_071", "thaerStreet", "waterfrontMap", "Desert_2", "Nazla", "EnvBack", "tafger_final", "Circle_Road_Final" })
            Prefab("NewMaps/" + n, Obj(n));
        foreach (var n in new[] { "v1", "v2", "c1", "c2", "n1", "n2", "z1", "z2", "b1", "b2" })
            Host.Register("RoadTextures/" + n, new Texture2D(64, 64) { name = n });
        // CityDriving loads this car back by its Traffic/TrafficCar path, so it relies on this
        // registration having run first.
        var t = Obj("TrafficCar", null, "TrafficCar");
        t.AddComponent<BoxCollider>();
        t.AddComponent<AI_Triggers>();
        Prefab("Traffic/TrafficCar", t);
    }

    // The car's body collider and crash check, and the driver who gets out on foot: "PlayerMe" (moved by the
    // third-person controller) with its IK rig "test" and the passenger view camera.
    static partial void CarDriving(GameObject car)
    {
        // Car in the garage part calls this on the shared layout, so every per-path car copy
        // carries these components.
        car.AddComponent<BoxCollider>();
        car.AddComponent<Rigidbody>();
        car.AddComponent<CollisionCar>();
        var cm = car.AddComponent<CharacterManager>();
        cm.InCarAnimations = new RuntimeAnimatorController { name = "InCar" };
        cm.DriverAnimations = new RuntimeAnimatorController { name = "Driver" };
        cm.TempAnimationController = new RuntimeAnimatorController { name = "OnFoot" };
        // The car camera sits one unit above the car's origin.
        Obj("CarCam", car.transform, "CarCam").transform.localPosition = new Vector3(0, 1, 0);
        var me = Obj("PlayerMe", car.transform);
        me.AddComponent<Rigidbody>();
        me.AddComponent<CapsuleCollider>();
        me.AddComponent<UserControlThirdPerson>();
        me.AddComponent<CharacterThirdPerson>();
        // The interior camera starts inactive, and CharacterInput is given a reference to it.
        var cam = Off(Obj("InteriorCam", me.transform));
        cam.AddComponent<Camera>();
        cam.AddComponent<UltimateOrbitCamera>();
        me.AddComponent<CharacterInput>().InteriorCam = cam;
        var rig = Obj("test", me.transform);
        rig.AddComponent<FullBodyBipedIK>();
        // The rig's Animator uses the same on-foot controller object that the CharacterManager
        // holds as TempAnimationController.
        rig.AddComponent<Animator>().runtimeAnimatorController = cm.TempAnimationController;
        rig.AddComponent<CharacterAnimationThirdPersonIK>();
    }

    /// <summary>
    /// Builds a manager with two lane children and returns it inactive. Lane i sits at (x + 4i, 0,
    /// 20 + 10i), so x = 10 gives lanes at (10, 0, 20) and (14, 0, 30).
    /// </summary>
    static TSMainManager Traffic(string name, float x)
    {
        var m = Add<TSMainManager>(name);
        for (int i = 0; i < 2; i++) Obj("Lane" + i, m.transform).transform.position = new Vector3(x + i * 4, 0, 20 + i * 10);
        Off(m.gameObject);
        return m;
    }

    static TimedObjectActivator.Entry Timed(GameObject target, TimedObjectActivator.Action action, float delay)
    {
        return new TimedObjectActivator.Entry { target = target, action = action, delay = delay };
    }

    // The main camera spawns the saved car and chases it; the character camera follows the driver on foot.
    static RCCCarChange CarRig(GameObject cam, Transform hud)
    {
        // The character camera gets its own object, found by name as "CharacterCamera", which is
        // deactivated before its Camera is added.
        cam.AddComponent<RCCCarCamera>();
        var mgr = cam.AddComponent<RCCCamManager>();
        mgr.characterCamera = Add<CameraController>("CharacterCamera");
        Off(mgr.characterCamera.gameObject).AddComponent<Camera>();
        var change = cam.AddComponent<RCCCarChange>();
        // The spawnable cars are the garage's CarPaths, so CarPrefabs must have filled that array
        // before this runs.
        change.Cars = CarPaths;
        var moves = Off(Obj("Moves", hud));
        change.CharButtonEvnet = Button("CharButton", moves.transform, "Moves").gameObject;
        // Six extra move buttons, each named and labelled after its move, go into the same hidden
        // Moves panel.
        moves.AddComponent<PingMenuDemo>().MoreButtons = System.Array.ConvertAll(new[] { "Armi", "Dow", "HandsUp", "SitDown", "StandUp", "Tablow" }, n => Button(n, moves.transform, n));
        // Both out-of-car groups start hidden. The online lobby appends a Jump group to this
        // array.
        change.UIButtons.OutCarButtons = new[] { moves, Off(Obj("Radial", hud)) };
        change.UIButtons.FaceCameraToutchBad = Off(Obj("FaceCameraToutchBad", hud));
        return change;
    }

    static partial void CityDriving()
    {
        // Map and traffic by the saved TrafficType; the drift traffic by TatweefOrNot; road textures by level.
        var sw = Add<SwitchLineTraffic>("SwitchLineTraffic");
        (sw.CityTraffic, sw.DesertTraffic, sw.BigCity, sw.ChalngMap) = (Traffic("CityTraffic", 0), Traffic("DesertTraffic", 10), Traffic("BigCity", 20), Traffic("ChalngMap", 30));
        // The spawner's only car is the traffic prefab registered in DrivingPrefabs, and the
        // spawner starts inactive.
        sw.TrafficSys = Add<TSTrafficSpawner>("TrafficSpawner");
        sw.TrafficSys.TrafficCars = new[] { Resources.Load<GameObject>("Traffic/TrafficCar") };
        Off(sw.TrafficSys.gameObject);
        sw.EndLissMap = Off(Obj("EndLissMap"));
        Add<DisableTraffic>("DisableTraffic").Traffic = Off(Obj("TatweefTraffic"));
        var tex = Add<ApplayTextures>("ApplayTextures");
        (tex.RoadMat, tex.GroundMat, tex.SelectLevel) = (Mat("Road"), Mat("Ground"), Mat("SelectLevel"));
        Obj("UniStorm").AddComponent<UniStormMobileWeatherSystem_C>().gameObject.AddComponent<UnistormScript>();
        var zone = Obj("DestroyAI", null, "DestroyAI");
        zone.AddComponent<BoxCollider>().isTrigger = true;
        // The DestroyAI trigger zone lies 200 units ahead along z.
        zone.transform.position = new Vector3(0, 0, 200);

        var hud = Obj("DriveCanvas").transform;
        var cam = MainCamera();
        var change = CarRig(cam, hud);
        // In the city, the in-car controls are Gas and Brake. The online lobby sets Gas only.
        change.UIButtons.InCarButtons = new[] { Button("Gas", hud, "Gas").gameObject, Button("Brake", hud, "Brake").gameObject };
        cam.AddComponent<Cameraxmx>();
        var gears = cam.AddComponent<GearChange>();
        gears.gearMenu = Off(Obj("GearMenu", hud));
        gears.GearText = Text("GearText", gears.gearMenu.transform, "0");
        // Seven gear buttons, numbered 0 through 6.
        for (int i = 0; i <= 6; i++)
        {
            // The loop variable is copied per iteration because the for variable is shared across
            // iterations. Without the copy, every listener would call Gear(7).
            int n = i;
            Button("Gear" + i, gears.gearMenu.transform, "" + i).onClick.AddListener(() => gears.Gear(n));
        }

        // The game manager: game over with the score, pause and resume.
        var gm = Shared("GameMan", "GameMan");
        var ui = gm.AddComponent<InGameScript_Ui>();
        // An existing GameAds on the shared object is reused, so a second one is not added.
        ui.HideBanner = gm.GetComponent<GameAds>() ?? gm.AddComponent<GameAds>();
        ui.DashUi = Obj("DashUi", hud);
        ui.TotalD = Text("TotalD", ui.DashUi.transform, "0");
        // PuseGame(1) pauses and PuseGame(2) resumes.
        Button("Pause", ui.DashUi.transform, "II").onClick.AddListener(() => ui.PuseGame(1));
        ui.GamePuseMenu = Panel("GamePuseMenu", hud);
        Button("Resume", ui.GamePuseMenu.transform, ">").onClick.AddListener(() => ui.PuseGame(2));
        ui.GameOleverMenu = Panel("GameOverMenu", hud);
        ui.ScoreT = Text("ScoreT", ui.GameOleverMenu.transform);

        // Radio: the music object plays its clips; the mute button silences the mixer's music group.
        var radio = Add<RadioScript>("Radio", hud);
        radio.MuteIcon = Off(Obj("MuteIcon", radio.transform));
        radio.Musicx = new AudioMixer { name = "MainMixer" };
        Buttons(radio.transform, radio, "Next", "MuteSounds");
        var music = Shared("Music", "Music");
        // The AudioSource and the three clips Track0 to Track2 are added only when the music
        // object has no MusicMan yet.
        if (!music.GetComponent<MusicMan>())
        {
            music.AddComponent<AudioSource>();
            var mm = music.AddComponent<MusicMan>();
            for (int i = 0; i < 3; i++) mm.Clips.Add(new AudioClip { name = "Track" + i });
        }

        // Camera scripts, each with its target.
        var target = Obj("FollowTarget");
        target.transform.position = new Vector3(0, 0, 10);
        Add<CameraHelper>("HelperCamera").target = target.transform;
        var follow = Add<SmoothFollow>("FollowCamera");
        // SmoothFollow's target and damping values are set by field name through SetField.
        SetField(follow, "target", target.transform);
        SetField(follow, "rotationDamping", 3f);
        SetField(follow, "heightDamping", 2f);
        Add<SmoothFollow2>("FollowCamera2");
        var sc = Add<Camera_Switch>("CameraSwitch");
        sc.CinamaticCamera = Obj("CinematicCamera");
        sc.PlayCamera = Off(Obj("PlayCamera"));
        // The billboard has no parent. It stands at (0, 2, 5) and is given the main camera's
        // Camera.
        var bb = UI<CameraFacingBillboard>("Billboard", null);
        bb.transform.position = new Vector3(0, 2, 5);
        (bb.amActive, bb.m_Camera) = (true, cam.GetComponent<Camera>());

        // Timed objects: the start show (fireworks on, banner off, barrier gone, level reloaded), debris.
        Add<TimedObjectActivator>("StartShow").entries.entries = new[] {
            Timed(Off(Obj("Fireworks")), TimedObjectActivator.Action.Activate, 1),
            Timed(Obj("StartBanner"), TimedObjectActivator.Action.Deactivate, 2),
            Timed(Obj("Barrier"), TimedObjectActivator.Action.Destroy, 3),
            Timed(null, TimedObjectActivator.Action.ReloadLevel, 30) };
        // The debris object has a Wreck child, and its timeout of 5 and its detach-children flag
        // are set by field name.
        var debris = Add<TimedObjectDestructor>("Debris");
        Obj("Wreck", debris.transform);
        SetField(debris, "m_TimeOut", 5f);
        SetField(debris, "m_DetachChildren", true);
        var dc = Add<DesableColl>("DesableColl");
        dc.StopSine = Obj("StopSign", dc.transform);

        // A mechanic posed by InterAction at the roadside.
        var ia = Add<InterAction>("Mechanic");
        // The IK rig is a child of the mechanic.
        ia.IK = Add<FullBodyBipedIK>("MechanicRig", ia.transform);
        int k = 0;
        // Each of the eight names becomes a child point and fills the InterAction field of the
        // same name.
        foreach (var f in new[] { "LeftHand", "RightHand", "Leftleg", "rightLeg", "LeftThigh", "RightThigh", "LeftShoulder", "RightShoulder" })
        {
            var p = Obj(f, ia.transform).transform;
            // x alternates -0.3 and 0.3 by parity. y drops 0.4 every pair, because k++ / 2 divides
            // the value before the increment: k = 0 and 1 give 1.4, k = 2 and 3 give 1.0, k = 4
            // and 5 give 0.6, and k = 6 and 7 give 0.2.
            p.localPosition = new Vector3(k % 2 == 0 ? -0.3f : 0.3f, 1.4f - k++ / 2 * 0.4f, 0.2f);
            SetField(ia, f, p);
        }
    }
}
