/*
 * Drives the city scene through Cli text commands and checks the resulting scene state with xUnit.
 * Each test starts with City, which resets the world and loads the scene, then steps frames or
 * sends clicks, collisions, buttons and axes through Run, which fails the test whenever the
 * command output contains "error". The helpers look objects up by type or name after each step,
 * and the player car is cached in a static field that Car refreshes once the cached object no
 * longer converts to true. The frame counts mark when timed behaviour must, and must not, have
 * happened.
 */
using RootMotion.Demos;
using RootMotion.FinalIK;
using ThirdPersonCamera;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class DrivingTests
{
    // A fresh world (prefs in memory, set by the given commands first), the city scene, then the commands.
    static void City(string prefs = "", string cmds = "")
    {
        Cli.Reset(null);
        // Set after the reset so each test starts at full volume; the pause test shows that
        // pausing drops AudioListener.volume to 0.
        AudioListener.volume = 1;
        Run("pref MapToEdit \"NULL\"\n" + prefs + "\nscene 3_T_mapCity\n" + cmds);
    }

    static void Run(string cmds) => Assert.DoesNotContain("error", Cli.Run(cmds));
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    static GameObject Go(string name) => GameObject.Find(name);
    static GameObject car;
    /// <summary>
    /// The cached car is reused only while it converts to true. UnityEngine.Object's bool
    /// conversion is false for a destroyed object, so after City loads a new scene the old car is
    /// dropped and RCCCarChange.instance is looked up again. The crash test calls City twice and
    /// relies on this.
    /// </summary>
    static GameObject Car => car ? car : car = Find<RCCCarChange>().instance;
    static CharacterManager Man => Car.GetComponent<CharacterManager>();
    static Transform Me => Man.CharIk.transform.parent;
    static bool Near(Vector3 a, Vector3 b, float d = 0.01f) => Vector3.Distance(a, b) < d;

    [Theory]
    [InlineData(0, "CityPrefap", "CityTraffic")]
    [InlineData(1, "Desert_Level", "DesertTraffic")]
    [InlineData(2, "New_City_Update_071", "BigCity")]
    [InlineData(3, "thaerStreet", "ChalngMap")]
    [InlineData(7, "Desert_2", null)]
    [InlineData(16, null, null)]
    [InlineData(12, null, null)]
    public void MapAndTrafficByTrafficType(int type, string map, string traffic)
    {
        // Each row names the one map clone that must exist and the traffic manager the spawner
        // must use. For example, type 7 leaves only Desert_2(Clone), with no TrafficCar-tagged
        // objects, no EndLissMap and no SwitchLineTraffic. Type 12 has no clone from the list but
        // still gets SwitchLineTraffic.
        City("pref TrafficType " + type, "frames 2");
        foreach (var m in new[] { "CityPrefap", "Desert_Level", "New_City_Update_071", "thaerStreet", "Desert_2" })
            Assert.Equal(m == map, Go(m + "(Clone)") != null);
        var cars = GameObject.FindGameObjectsWithTag("TrafficCar");
        Assert.Equal(traffic == null ? 0 : 2, cars.Length);
        if (traffic != null) Assert.Equal(traffic, Find<TSTrafficSpawner>().manager.name);
        Assert.Equal(type == 16, Go("EndLissMap") != null);
        Assert.Equal(type < 4 || type == 12, Find<SwitchLineTraffic>() != null);
    }

    [Theory]
    [InlineData("pref TatweefOrNot 1\npref SelectYourLevel 2", true, "c2", "c1")]
    [InlineData("", false, "v2", "v1")]
    [InlineData("pref SelectYourLevel 6", false, null, null)]
    public void DriftTrafficAndRoadTextures(string prefs, bool tatweef, string road, string ground)
    {
        // With SelectYourLevel 6 neither material has a texture, and the ?. makes that compare as
        // null. In every row the ground material and SelectLevel show the same texture name.
        City(prefs, "frames 2");
        Assert.Equal(tatweef, Go("TatweefTraffic") != null);
        var t = Find<ApplayTextures>();
        Assert.Equal(road, t.RoadMat.mainTexture?.name);
        Assert.Equal(ground, t.GroundMat.mainTexture?.name);
        Assert.Equal(ground, t.SelectLevel.mainTexture?.name);
    }

    [Theory]
    [InlineData(1, 23, 0.3f, 3, "ليل ماطر")]
    [InlineData(2, 23, 0.3f, 6, "ليل")]
    [InlineData(3, 10, 1.2f, 3, "نهار ماطر")]
    [InlineData(4, 14, 0.67f, 8, "نهار")]
    [InlineData(0, 12, 1f, 0, "نهار")]
    public void WeatherFromSavedCode(int code, int hour, float thickness, int forecast, string label)
    {
        // The weather pref is an int code. Code 3 starts at hour 10 with thickness 1.2 and
        // forecaster 3. Code 0 gets the same label as code 4, but starts at hour 12 with thickness
        // 1 and forecaster 0.
        City("pref weather " + code);
        var w = Find<UniStormMobileWeatherSystem_C>();
        Assert.Equal((hour, thickness, forecast), (w.startTimeHour, w.atmosphereThickness, w.weatherForecaster));
        Assert.Equal(label, Find<UnistormScript>().GetWeather());
    }

    static string CarName => Car.name;

    [Fact]
    public void CrashWithTrafficEndsTheRunOnceAndKeepsTheHigherBest()
    {
        City("pref TrafficType 3\npref BestScore 120", "frames 2\nset InGameScript_Ui TotalD.text 250");
        var ui = Find<InGameScript_Ui>();
        Run("collide " + CarName + " Barrier");
        Assert.False(ui.GameOleverMenu.activeSelf);
        Run("collide " + CarName + " TrafficCar(Clone)");
        Assert.True(ui.GameOleverMenu.activeSelf);
        Assert.False(ui.DashUi.activeSelf);
        Assert.Equal("250", ui.ScoreT.text);
        Assert.Equal(250, PlayerPrefs.GetInt("BestScore"));
        // A second crash, after the text rises to 400, changes neither the shown score nor the
        // best, so the end of the run is handled once.
        Run("set InGameScript_Ui TotalD.text 400\ncollide " + CarName + " TrafficCar(Clone)");
        Assert.Equal("250", ui.ScoreT.text);
        Assert.Equal(250, PlayerPrefs.GetInt("BestScore"));

        // A fresh city whose score of 100 is below the saved 120: the score is shown, but
        // BestScore stays 120.
        City("pref TrafficType 3\npref BestScore 120", "frames 2\nset InGameScript_Ui TotalD.text 100");
        Run("collide " + CarName + " TrafficCar(Clone)");
        Assert.Equal("100", Find<InGameScript_Ui>().ScoreT.text);
        Assert.Equal(120, PlayerPrefs.GetInt("BestScore"));
    }

    [Theory]
    [InlineData("pref TrafficType 0")]
    [InlineData("pref TrafficType 3\npref IsfreeMode 1")]
    public void NoCrashCheckOutsideTheChallengeOrInFreeMode(string prefs)
    {
        City(prefs, "frames 2");
        Assert.Null(Car.GetComponent<CollisionCar>());
        Assert.Null(Car.GetComponent<Rigidbody>());
        Run("collide " + CarName + " TrafficCar(Clone)");
        Assert.False(Find<InGameScript_Ui>().GameOleverMenu.activeSelf);
    }

    [Fact]
    public void PauseFreezesTimeAndSoundUntilResumed()
    {
        City("", "click Pause");
        var ui = Find<InGameScript_Ui>();
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        Assert.True(ui.GamePuseMenu.activeSelf);
        Assert.False(ui.DashUi.activeSelf);
        // Fireworks appear by frame 50 in the timed test, so their absence after 100 paused frames
        // shows that timed objects wait while paused.
        Run("frames 100");
        Assert.False(Go("Fireworks"));
        Run("click Resume");
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        Assert.False(ui.GamePuseMenu.activeSelf);
        Assert.True(ui.DashUi.activeSelf);
        // Loading the scene while paused brings timeScale back to 1 without pressing Resume.
        Run("click Pause\nscene 3_T_mapCity");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void GearMenuShownBySavedGearsAndGearsFromTheController()
    {
        City();
        Run("frames 60");
        Assert.False(Find<GearChange>().gearMenu.activeSelf);
        Cli.Reset(null);
        // The garage step turns its Toggle on and saves the car settings to prefs, which then
        // carry over to the city. MapToEdit is set by hand because City is not used here. The gear
        // menu is still hidden after 45 frames and shown by frame 55.
        Run("scene 1_gameUi\nset Toggle isOn true\ncall MainMenuScript SaveMyCarColors\npref MapToEdit \"NULL\"\nscene 3_T_mapCity\nframes 45");
        var g = Find<GearChange>();
        Assert.False(g.gearMenu.activeSelf);
        Run("frames 10");
        Assert.True(g.gearMenu.activeSelf);
        Run("click Gear3");
        Assert.Equal(3, Car.GetComponent<RCCCarControllerV2>().currentGear);
        Assert.Equal("3", g.GearText.text);
    }

    [Fact]
    public void RadioPlaysTheNextTrackAndMutesTheMusic()
    {
        City();
        var src = Go("Music").GetComponent<AudioSource>();
        // One Next plays Track1 and two more come back round to Track0, so the radio cycles
        // through three tracks, starting at Track0.
        Run("click Next");
        Assert.Equal("Track1", src.clip.name);
        Assert.True(src.isPlaying);
        Run("click Next\nclick Next");
        Assert.Equal("Track0", src.clip.name);
        var radio = Find<RadioScript>();
        Run("click MuteSounds");
        Assert.True(radio.Musicx.GetFloat("Musicvolume", out float v) && v == -70);
        Assert.True(radio.MuteIcon.activeSelf);
        // Unmuting restores the saved Musicvolume pref, here -5.5, rather than a fixed level, and
        // hides the mute icon.
        Run("pref Musicvolume -5.5\nclick MuteSounds");
        Assert.True(radio.Musicx.GetFloat("Musicvolume", out v) && v == -5.5f);
        Assert.False(radio.MuteIcon.activeSelf);
    }

    [Fact]
    public void CamerasFollowTheirTargets()
    {
        City();
        var target = Go("FollowTarget").transform;
        var f2 = Find<SmoothFollow2>();
        // After 90 frames SmoothFollow2 has no target and heightDamping is 2. By frame 110
        // heightDamping is 6. By frame 160 SmoothFollow2 follows CarCam from 3 units up and 3
        // units back, in CarCam's own space.
        Run("frames 90");
        Assert.Null(f2.target);
        Assert.Equal(2f, Find<RCCCarCamera>().heightDamping);
        Run("frames 20");
        Assert.Equal(6f, Find<RCCCarCamera>().heightDamping);
        Run("frames 50");
        Assert.Equal("CarCam", f2.target.name);
        Assert.True(Near(f2.transform.position, f2.target.TransformPoint(0, 3, -3)));
        Assert.True(Near(Go("HelperCamera").transform.position, target.position));
        var f = Find<SmoothFollow>().transform;
        Assert.True(Near(f.position, new Vector3(0, 5, 0), 0.1f));
        Assert.True(Near(f.forward, (target.position - f.position).normalized));
        Assert.True(Go("CinematicCamera"));
        Run("frames 200");
        Assert.False(Go("CinematicCamera"));
        Assert.True(Go("PlayCamera"));
        var bb = Find<CameraFacingBillboard>();
        Assert.True(Near(bb.transform.forward, Camera.main.transform.forward));
        Run("call CameraFacingBillboard Scalx");
        Assert.Equal(new Vector3(2.8f, 2.8f, 2.8f), bb.transform.localScale);
        Run("call CameraFacingBillboard Scaly");
        Assert.Equal(Vector3.one, bb.transform.localScale);
    }

    [Fact]
    public void TimedObjectsActAfterTheirDelays()
    {
        // Frame counts add up across the Run calls. Fireworks appear between frames 44 and 50.
        // StartBanner is gone by frame 105 while Barrier remains, and Barrier is gone by frame
        // 155. By frame 255 Debris is gone and Wreck is unparented. By frame 1505 Barrier and
        // Debris are back and Fireworks are gone again.
        City("", "frames 44");
        Assert.False(Go("Fireworks"));
        Run("frames 6");
        Assert.True(Go("Fireworks"));
        Run("frames 55");
        Assert.False(Go("StartBanner"));
        Assert.True(Go("Barrier"));
        Run("frames 50");
        Assert.False(Go("Barrier"));
        Run("frames 100");
        Assert.False(Go("Debris"));
        Assert.Null(Go("Wreck").transform.parent);
        Run("frames 1250");
        Assert.True(Go("Barrier") && Go("Debris") && !Go("Fireworks"));
    }

    [Fact]
    public void TrafficLeavesAtTheEndZoneAndTheStopSignFollowsTheFlag()
    {
        City("", "frames 2");
        var cars = GameObject.FindGameObjectsWithTag("TrafficCar");
        var zone = new GameObject("Zone");
        zone.AddComponent<BoxCollider>().isTrigger = true;
        Host.Collide(cars[0], zone);
        Assert.True(cars[0].activeSelf);
        // The name TrafficCar(Clone) fits both cars, but only cars[0] is deactivated by the
        // DestroyAI collision, while cars[1] stays active.
        Run("collide TrafficCar(Clone) DestroyAI");
        Assert.False(cars[0].activeSelf);
        Assert.True(cars[1].activeSelf);
        Run("call DesableColl DesableCollx false");
        Assert.False(Go("StopSign"));
        Run("call DesableColl DesableCollx true");
        Assert.True(Go("StopSign"));
    }

    [Fact]
    public void GetOutWalkAndGetBackInWithinThreeUnits()
    {
        City("", "frames 2");
        var car = Car.GetComponent<RCCCarControllerV2>();
        // xmx toggles getting out and in. Once out, the body has no parent and stands 1.3 units to
        // the car's left and 2 units up. It has third-person control, its capsule and a
        // non-kinematic Rigidbody, while the car has no control and no engine, there is no main
        // camera, and the Moves UI replaces Gas.
        Run("button xmx");
        Assert.False(Man.InCar);
        Assert.Null(Me.parent);
        Assert.True(Near(Me.position, Car.transform.position - Car.transform.right * 1.3f + Vector3.up * 2));
        Assert.True(Me.GetComponent<UserControlThirdPerson>().enabled && Me.GetComponent<CapsuleCollider>().enabled);
        Assert.False(car.canControl || car.engineRunning || Me.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Camera.main);
        Assert.True(Find<CameraController>().target == Me);
        Assert.True(Go("Moves") && !Go("Gas"));
        Run("click Armi\nclick SitDown");
        Assert.True(Man.CharIk.GetComponent<Animator>().GetBool("Armi"));
        Assert.True(Me.GetComponent<UserControlThirdPerson>().state.setDown);
        // After walking backwards for 100 frames the car is out of reach and xmx does nothing.
        // Walking forwards for 80 frames brings it back within reach.
        Run("axis Vertical -1\nframes 100\naxis Vertical 0\nbutton xmx");
        Assert.False(Man.InCar);
        Run("axis Vertical 1\nframes 80\naxis Vertical 0\nbutton xmx");
        Assert.True(Man.InCar);
        Assert.Equal(Car.GetComponent<CarTexts>().inter.transform, Me.parent);
        Assert.True(car.canControl && car.engineRunning && Me.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Camera.main && !Find<CameraController>() && Go("Gas") && !Go("Moves"));
    }

    [Fact]
    public void InteriorViewPinsTheDriverAndGettingOutClearsIt()
    {
        City("", "frames 2\ncall RCCCamManager ChangeCamera\ncall RCCCamManager ChangeCamera\ncall RCCCamManager ChangeCamera");
        var inter = Car.GetComponent<CarTexts>().inter.GetComponent<InteriorScript>();
        var ik = Man.CharIk.solver;
        var mgr = Find<RCCCamManager>();
        Assert.True(inter.gameObject.activeSelf);
        Assert.True(inter.LeftHand.position == ik.leftHandEffector.position);
        Assert.Equal((1f, 0.5f), (ik.rightFootEffector.positionWeight, ik.rightShoulderEffector.rotationWeight));
        // Getting out zeroes the IK effector weights and the manager's cameraChangeCount. Getting
        // back in restores the count of 3, the interior view and the left hand's rotation weight.
        Run("button xmx\nframes 2");
        Assert.Equal((0f, 0f), (ik.leftHandEffector.positionWeight, ik.rightShoulderEffector.rotationWeight));
        Assert.Equal(0, mgr.cameraChangeCount);
        Run("button xmx\nframes 1");
        Assert.Equal(3, mgr.cameraChangeCount);
        Assert.True(inter.gameObject.activeSelf);
        Assert.Equal(1f, ik.leftHandEffector.rotationWeight);

        var ia = Find<InterAction>();
        Assert.Equal(ia.RightThigh.position, ia.IK.solver.rightThighEffector.position);
        Run("call InterAction ReSet\nframes 1");
        Assert.Equal(0f, ia.IK.solver.leftShoulderEffector.positionWeight);
        var at = Car.transform.position;
        Run("axis Vertical 1\nframes 100");
        Assert.False(Near(at, Car.transform.position, 5));
    }
}
