/*
 * Exercises the garage scene through Cli commands and checks the spawned car, its components and
 * the saved prefs. Garage resets the world, applies prefs, loads 1_gameUi and caches
 * MainMenuScript in the static mm. Car<T> and most asserts read that field, so a test must call
 * Garage, or set mm itself as CarsSpawnSwapAndWrap does, before using them. Editing steps are sent
 * as MainMenuScript, CarTexts or DecalCarManager calls and as button clicks, and several tests
 * swap cars away and back to show that saved settings reload.
 */
using System.Linq;
using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests
{
    static MainMenuScript mm;

    // A fresh garage (prefs in memory, set by the given commands first), past the 2 s button lock.
    static void Garage(string prefs = "")
    {
        Cli.Reset(null);
        // Setup output is not checked for errors here, unlike commands sent through Run.
        Cli.Run(prefs + "\nscene 1_gameUi\nframes 110");
        mm = Object.FindObjectOfType<MainMenuScript>();
    }

    /// <summary>
    /// Reads from whichever vehicle mm currently shows, so after a swap it returns the new car's
    /// components.
    /// </summary>
    static T Car<T>() => mm.newVehicle.GetComponent<T>();
    static void Run(string cmds) => Assert.DoesNotContain("error", Cli.Run(cmds));

    [Fact]
    public void CarsSpawnSwapAndWrap()
    {
        Cli.Reset(null);
        // Checked before any frame passes: the truck for saved index 74 is already out, and NextB
        // is still locked.
        Cli.Run("pref CurrntCar 74\nscene 1_gameUi");
        mm = Object.FindObjectOfType<MainMenuScript>();
        Assert.Equal("Truck_Edited_1.3_Scale(Clone)", mm.newVehicle.name);
        Assert.False(mm.NextB.interactable);
        // Each swap locks both buttons again until 110 frames have passed. Next from 74 wraps
        // round to the Chevy, and Back from there returns to 74.
        Run("frames 110\nclick NextCar");
        Assert.False(mm.NextB.interactable || mm.BackB.interactable);
        Run("frames 110");
        Assert.True(mm.NextB.interactable && mm.BackB.interactable);
        Assert.Equal("AB_Chevy_Caprice_14_WFL(Clone)", mm.newVehicle.name);
        Run("click BackCar\nframes 110");
        Assert.Equal(74, PlayerPrefs.GetInt("CurrntCar"));
        Run("click BackCar\nframes 110\ncall MainMenuScript FastSelectCar 5\nframes 60");
        Assert.Equal("Yukon_08_WFL(Clone)", mm.newVehicle.name);
        Assert.Equal(5, PlayerPrefs.GetInt("CurrntCar"));
        Assert.Single(Object.FindObjectsOfType<RCCCarControllerV2>());
    }

    [Fact]
    public void MenusOpenAndCloseAfterTheirDelays()
    {
        Garage("pref Lang 1");
        // With Lang 1 the options call opens OptionsEn instead of Options. Closing it takes 15
        // frames before MainMenu shows again.
        Run("call MainMenuScript OpenOptionMenu 1");
        Assert.True(mm.OptionsEn.activeSelf && !mm.MainMenu.activeSelf && !mm.Options.activeSelf);
        Run("call MainMenuScript OpenOptionMenu 0\nframes 15");
        Assert.True(!mm.OptionsEn.activeSelf && mm.MainMenu.activeSelf);
        Run("call MainMenuScript SelectTexture 11");
        Assert.True(mm.CarEditor.activeSelf);
        Run("frames 50\ncall MainMenuScript SelectTexture 1");
        Assert.True(!mm.CarEditor.activeSelf && mm.levelSelector.activeSelf);
        Run("call MainMenuScript CarEditorFun 210\nframes 5");
        Assert.True(mm.DecalsMenu.activeSelf && mm.DecalsMenu1.activeSelf && !mm.editMenu.activeSelf);
    }

    [Fact]
    public void OptionsGoToPrefs()
    {
        Garage();
        Run("call MainMenuScript CityAndDesert 3\ncall MainMenuScript FreeModeOrNot 1\ncall MainMenuScript TatweefOrNot 1\ncall MainMenuScript SetWeathers 2");
        // Each call stores its argument in one pref: CityAndDesert 3 writes TrafficType 3, and
        // SetWeathers 2 writes weather 2.
        Assert.Equal(new[] { 3, 1, 1, 2 }, new[] { "TrafficType", "IsfreeMode", "TatweefOrNot", "weather" }.Select(k => PlayerPrefs.GetInt(k)));
    }

    [Fact]
    public void SuspensionSlidersSetAxles()
    {
        Garage();
        // set writes through Slider.value, which in the stub raises onValueChanged on a change.
        // The first two allWheelColliders take the front value 0.6 and the last two the rear value
        // 0.1.
        Run("set MainMenuScript FrontSus.value 0.6\nset MainMenuScript RearSus.value 0.1");
        var c = Car<RCCCarControllerV2>();
        Assert.Equal(new[] { 0.6f, 0.6f, 0.1f, 0.1f }, c.allWheelColliders.Select(w => w.suspensionDistance));
    }

    [Fact]
    public void PickerPaintsBodyLightsAndWindowText()
    {
        Garage();
        var c = Car<RCCCarControllerV2>();
        // Editor steps 1 and 2, plus 10 frames, make the HSV picker paint the body. With
        // EnableLight true the next colour goes to every head light and to the light mesh at index
        // 4.
        Run("call MainMenuScript CarEditorFun 1\ncall MainMenuScript CarEditorFun 2\nframes 10\ncall HSVPicker AssignHex #FF8000");
        Assert.Equal("#FF8000", HexRGB.ColorToHex(Car<ColorPickerTester>().CarBodyMehs.GetComponent<Renderer>().material.color));
        Run("call MainMenuScript EnableLight true\ncall HSVPicker AssignHex #FF0000");
        Assert.True(c.headLights.All(l => l.enabled && l.color.Equals(Color.red)));
        Assert.Equal(Color.red, c.headLights[4].GetComponent<MeshRenderer>().material.color);
        // After WightLights the light mesh stays white, while the next picked colour lands on the
        // body again.
        Run("call MainMenuScript WightLights\ncall HSVPicker AssignHex #00FF00");
        Assert.Equal(Color.white, c.headLights[1].GetComponent<MeshRenderer>().material.color);
        Assert.Equal("#00FF00", HexRGB.ColorToHex(Car<ColorPickerTester>().CarBodyMehs.GetComponent<Renderer>().material.color));
        // Steps 3, 111 and 112 send the picker to the rear window text, and WightText turns the
        // front text white.
        Run("call MainMenuScript EnableLight false\ncall MainMenuScript CarEditorFun 3\ncall MainMenuScript CarEditorFun 111\ncall MainMenuScript CarEditorFun 112\nframes 10\ncall HSVPicker AssignHex #0000FF");
        Assert.False(c.headLights[0].enabled);
        Assert.Equal(Color.blue, Car<CarTexts>().RearText.color);
        Run("call MainMenuScript WightText");
        Assert.Equal(Color.white, Car<CarTexts>().FrontText.color);
    }

    [Fact]
    public void WindowAndPlateTexts()
    {
        Garage();
        mm.FrontWindows.text = "سلام\nab";
        mm.RearWindows.text = "x";
        // Called twice, yet each line appears once. Every line ends with a newline, Arabic lines
        // are shaped with ArabicFixer.Fix(line, false, false) and Latin lines stay as typed, so
        // "x" becomes "x\n".
        Run("call MainMenuScript TextOnWindows\ncall MainMenuScript TextOnWindows");
        Assert.Equal(ArabicFixer.Fix("سلام", false, false) + "\nab\n", Car<CarTexts>().FrontText.text);
        Assert.Equal("x\n", Car<CarTexts>().RearText.text);
        Run("set MainMenuScript rearCarNumberEN.text 1234\nset MainMenuScript rearCarCharAR.text ب\ncall MainMenuScript TextOnLisens");
        var t = Car<CarTexts>();
        Assert.Equal(new[] { "1234", "1234", "ب", "ب" }, new[] { t.rearCarNumberEN, t.FrontCarNumberEN, t.rearCarCharAR, t.FrontCarCharAR }.Select(x => x.text));
    }

    [Fact]
    public void WheelTypeButtonsAndBalloonTires()
    {
        Garage();
        Run("click WheelType2");
        Assert.Equal(2, Car<CarTexts>().WheelsType);
        Assert.Equal(new[] { false, false, true, false }, mm.WheelsTypeButtons.Take(4).Select(b => b.GetComponent<Image>().color.Equals(Color.green)));
        // ColorPickerTester.IsBalon becomes 1 for an argument of 0, and 0 for an argument of 3.
        Run("call MainMenuScript IsBalon 0");
        Assert.Equal(1, Car<ColorPickerTester>().IsBalon);
        Run("call MainMenuScript IsBalon 3");
        Assert.Equal(0, Car<ColorPickerTester>().IsBalon);
    }

    [Fact]
    public void BumpersToggleWithTheirPlates()
    {
        Garage();
        Assert.True(mm.FrontBumber.activeSelf && mm.RearBumber.activeSelf);
        var d = Car<DecalCarManager>();
        // FrontBumber hides the front bumper part and the front plate's grandparent and sets
        // FrontBumper to 2. A second press shows it again with 4, and RearBumber does the same for
        // the rear.
        Run("click FrontBumber");
        Assert.False(d.FT.activeSelf || Car<CarTexts>().FrontCarCharAR.transform.parent.parent.gameObject.activeSelf);
        Assert.Equal(2, d.FrontBumper);
        Run("click FrontBumber\nclick RearBumber");
        Assert.True(d.FT.activeSelf && !d.RT.activeSelf);
        Assert.Equal((4f, 2f), (d.FrontBumper, d.RearBumper));
    }

    [Fact]
    public void TireSmokeColourAndOff()
    {
        Garage();
        Run("click Smoke3");
        var c = Car<RCCCarControllerV2>();
        Assert.Equal(3, c.SmokeColorNumber);
        Assert.True(c._wheelSlipAsphalt.All(p => p.isPlaying));
        // Smoke3 sets colour 3, plays every asphalt slip system and gives the fourth a maximum z
        // velocity of -10. Of the first three smoke buttons, only the third keeps its outline
        // enabled.
        Assert.Equal(-10f, c._wheelSlipAsphalt[3].velocityOverLifetime.z.constantMax);
        Assert.Equal(new[] { false, false, true }, mm.TireSmokeButton.Take(3).Select(b => b.GetComponent<Outline>().enabled));
        Run("call MainMenuScript DisableTierSmoke");
        Assert.DoesNotContain(c._wheelSlipAsphalt, p => p.isPlaying);
    }

    [Fact]
    public void InteriorShownSteppedAndLeft()
    {
        Garage();
        // Interior mode hides the car and the menu's protected child, and aims the orbit camera at
        // the interior's CameraTarget.
        Run("call MainMenuScript CarInteriorCoustomize true");
        var orbit = mm.GetComponent<UltimateOrbitCamera>();
        Assert.False(mm.newVehicle.activeSelf || mm.transform.Find("protected").gameObject.activeSelf);
        Assert.Same(mm.InteriorObj.GetComponent<InteriorScript>().CameraTarget.transform, orbit.target);
        // Stepping back gives Interior004, and stepping forward returns to CurrentInterior 0. Only
        // one interior remains afterwards.
        Run("call MainMenuScript NextBackInt false");
        Assert.Equal("Interior004(Clone)", mm.InteriorObj.name);
        Run("call MainMenuScript NextBackInt true");
        Assert.Equal(0, Car<CarTexts>().CurrentInterior);
        Assert.Single(Object.FindObjectsOfType<InteriorScript>());
        Run("call MainMenuScript CarInteriorCoustomize false\nframes 110");
        Assert.True(mm.newVehicle.activeSelf && mm.transform.Find("protected").gameObject.activeSelf);
        Assert.Equal(("SpoinPointxmx", 30f), (orbit.target.name, mm.GetComponent<Camera>().fieldOfView));
    }

    [Fact]
    public void WheelsRebuiltPerAxle()
    {
        Garage();
        var t = Car<CarTexts>();
        var w = t.WheelsColliders.Select(g => g.GetComponent<WheelCollider>()).ToArray();
        Assert.All(t.Wheels, g => Assert.NotNull(g.transform.Find("wheelsch/Tire/Side")));
        Assert.Equal(0.3985f, t.TireSizex[3].radiusOfTire, 4);
        // ChangeType picks which axles a size call touches: 2 changes only the rear (TireSizex 2
        // and 3, collider 3), and 0 changes both. Rims of 20 set every collider to 0.335. A tyre
        // of 50 on the rear then gives 0.479 behind, and a width of 250.7 is stored as 250, while
        // the front keeps 297.
        Run("call CarTexts RimsSize 20");
        Assert.All(w, c => Assert.Equal(0.335f, c.radius, 4));
        Run("set CarTexts ChangeType 2\ncall CarTexts TireSize 50\ncall CarTexts WheelsWidth 250.7");
        Assert.Equal((0.335f, 0.479f, 250, 297), (w[1].radius, w[3].radius, t.TireSizex[2].width, t.TireSizex[0].width));
        // On both axles at once each axle's colliders take its own wheel's radius.
        Run("set CarTexts ChangeType 0\ncall CarTexts RimsSize 20");
        Assert.Equal((0.335f, 0.479f), (w[1].radius, w[3].radius));
        var side = t.TireSizex[2].model1.GetComponent<MeshFilter>().sharedMesh.vertices;
        Assert.Equal(0.3f * 0.68f * 0.958f / 0.508f, side[0].z, 4);
        Assert.Equal(-0.3f, side[36].y, 4);
        Run("set CarTexts ChangeType 0\ncall CarTexts SwapWheelsFront -0.9");
        Assert.Equal(0.9f, t.Wheels[1].transform.localPosition.x, 4);
        Run("call CarTexts GetSlidUpdateForMat true\ncall CarTexts GetDiskUpdateForMat true");
        Assert.Equal("brake_2", t.Disks[0].material.mainTexture.name);
        Run("call MainMenuScript CarEditorFun 1\ncall MainMenuScript CarEditorFun 6\nframes 10\ncall HSVPicker AssignHex #FF0000");
        // ChangeRim false steps the front rim, then with ChangeType 2 ChangeRim true steps the
        // rear. The result is front 20 and rear 0, the rear tyre texture Tire_2, and a rim
        // coloured with the red picked after step 6.
        Run("call RimsManagers ChangeRim false\nset RimsManagers ChangeType 2\ncall RimsManagers ChangeRim true");
        Assert.Equal((20, 0), (t.rimsManagers.rimNum, t.rimsManagers.RearrimNum));
        Assert.Equal(("Tire_2", Color.red), (t.TireSizex[3].model1.GetComponent<MeshRenderer>().material.mainTexture.name, t.TireSizex[2].rim.GetComponent<MeshRenderer>().material.color));
        Run("call MainMenuScript CarEditorFun 10\nframes 10\ncall HSVPicker AssignHex #00FF00");
        Assert.Equal(Color.green, Car<ColorPickerTester>().CarWindwosBody.GetComponent<MeshRenderer>().sharedMaterials[1].color);
        Run("set CarTexts ChangeType 1\ncall CarTexts RimsSize 18\nset CarTexts ChangeType 0\ncall CarTexts TireSize 40");
        // However the axles were changed, each axle's collider radius ends up equal to its own
        // tyre radius: the front from TireSizex[0] and the rear from TireSizex[2].
        Assert.Equal((t.TireSizex[0].radiusOfTire, t.TireSizex[2].radiusOfTire), (w[1].radius, w[3].radius));
    }

    [Fact]
    public void SavedCarLoadsBackOnANewSpawnBumperOnePress()
    {
        Garage();
        Run("call MainMenuScript CarEditorFun 1\ncall MainMenuScript CarEditorFun 2\nframes 10\ncall HSVPicker AssignHex #FF8000\nset MainMenuScript FrontSus.value 0.6\ncall MainMenuScript FronBumber 3\nclick Smoke4");
        mm.FrontWindows.text = "ab";
        // Everything set before SaveMyCarColors must come back after swapping away and back:
        // colour, front suspension, smoke 4, rim 1 of size 18, wheel type 2 and the window text.
        Run("call MainMenuScript TextOnWindows\ncall CarTexts RimsSize 18\ncall RimsManagers ChangeRim true\nclick WheelType2\ncall MainMenuScript SaveMyCarColors");
        Run("click NextCar\nframes 110\nclick BackCar\nframes 110");
        var c = Car<RCCCarControllerV2>();
        Assert.Equal("#FF8000", HexRGB.ColorToHex(Car<ColorPickerTester>().CarBodyMehs.GetComponent<Renderer>().material.color));
        Assert.Equal((0.6f, 0.3096f, 4), (c.FrontRightWheelCollider.suspensionDistance, c.RearRightWheelCollider.radius, c.SmokeColorNumber));
        Assert.Equal((1, 18, 2), (Car<CarTexts>().rimsManagers.rimNum, Car<CarTexts>().TireSizex[3].rimsize, Car<CarTexts>().WheelsType));
        // After loading, the FronBumber 3 setting leaves the rear bumper part hidden, and one
        // RearBumber press shows it again with RearBumper 4.
        Assert.False(Car<DecalCarManager>().RT.activeSelf);
        Assert.Equal("ab\n", Car<CarTexts>().FrontText.text);
        Run("click RearBumber");
        Assert.True(Car<DecalCarManager>().RT.activeSelf);
        Assert.Equal(4, Car<DecalCarManager>().RearBumper);
    }

    [Fact]
    public void DecalsEditSaveAndLoad()
    {
        // The pref key is the car name followed by Decal, and its value is a JSON array of decals;
        // this one has image 5, white colour and unit scale.
        Garage("pref AB_Chevy_Caprice_14_WFLDecal [{\"DecalRot\":{\"w\":1},\"DecalScale\":{\"x\":1,\"y\":1,\"z\":1},\"DecalColor\":\"#FFFFFF\",\"DecalImage\":5}]");
        var p = Car<DecalCarManager>().DecalRunTime.a_Projector[0];
        Run("call DecalCarManager StartDecal true\ncall DecalCarManager editMode\ncall DecalCarManager RotateDecals 45\ncall DecalCarManager FlipY");
        Run("call MainMenuScript CarEditorFun 210\nframes 10\ncall HSVPicker AssignHex #0000FF\ncall DecalCarManager EnableMove");
        // The mouse lines hold button 0, drag 100 pixels right and release. RemoveDecals 0 shrinks
        // the first projector to zero scale. LoadDecals then restores the saved image 5, the blue
        // colour, the Y flip as a y scale of -1, the 45 degree rotation and an x position of 1.
        Run("mouse 0 0 held\nmouse 100 0 held\nmouse 100 0\ncall DecalCarManager SaveDecals\ncall DecalCarManager StopEditMode\ncall DecalCarManager RemoveDecals 0");
        Assert.Equal(Vector3.zero, p.transform.localScale);
        Run("call DecalCarManager LoadDecals");
        Assert.Equal((5, Color.blue, new Vector3(1, -1, 1), 45), (p.uv1RectangleIndex, p.vertexColor, p.transform.localScale, Mathf.RoundToInt(p.transform.localEulerAngles.z)));
        Assert.Equal(1f, p.transform.localPosition.x, 3);
        // After swapping away and back, the decal is still image 5, its slot shows Sticker5 and
        // the decal is baked.
        Run("click NextCar\nframes 110\ncall MainMenuScript FastSelectCar 0\nframes 70");
        Assert.Equal(5, Car<DecalCarManager>().DecalRunTime.a_Projector[0].uv1RectangleIndex);
        Assert.Equal("Sticker5", mm.GetComponent<MenuDecalManagers>().DecalSlots[0].sprite.name);
        Assert.True(Object.FindObjectOfType<ch.sycoforge.Decal.EasyDecal>().Baked);
    }

    [Fact]
    public void LoadDecalsRestoresEachTimeAndIsSafeWithNoSave()
    {
        Garage();
        var p = Car<DecalCarManager>().DecalRunTime.a_Projector[0];
        // The first LoadDecals runs with no saved decal pref and must not print an error. The
        // later calls show that each LoadDecals reapplies the last save and undoes the rotation to
        // 0.
        Run("call DecalCarManager LoadDecals\ncall DecalCarManager RotateDecals 30\ncall DecalCarManager SaveDecals");
        Run("call DecalCarManager LoadDecals\ncall DecalCarManager RotateDecals 0\ncall DecalCarManager LoadDecals");
        Assert.Equal(30, Mathf.RoundToInt(p.transform.localEulerAngles.z));
    }
}
