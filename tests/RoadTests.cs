/*
 * Drives the road builder, map list, city, online and fade scenes end to end through a text
 * command runner. Each test resets the world with Cli.Reset, runs commands such as prefs, scene
 * loads, clicks, field sets and frame steps through Cli.Run, then inspects the live RoadBuilder,
 * its UI and PlayerPrefs. Helpers build a fresh map in the Demo scene, select blocks through their
 * list buttons, check that every block starts where the previous one ends, and read saved maps
 * back from JSON kept under one pref. The selected block and BuilderUI.Instance are static, so
 * tests run one at a time and each begins with a reset.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using RoadSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RoadTests
{
    // A fresh world, the Demo scene on a new map, then the commands.
    static RoadBuilder NewMap(string cmds = "")
    {
        // Reset comes first so that prefs and scene state left by an earlier test do not carry
        // into this map.
        Cli.Reset(null);
        // The two prefs are set before the scene command so that Demo opens with nothing to edit
        // or load, which gives a map holding only the start block.
        Cli.Run("pref MapToEdit NULL\npref MapLoad \"0\"\nscene Demo\n" + cmds);
        return Builder();
    }

    /// <summary>
    /// The builder is looked up on each call rather than cached, because every scene load can
    /// replace it.
    /// </summary>
    static RoadBuilder Builder() => Object.FindObjectOfType<RoadBuilder>();

    // Start, flipped curve, ramp tilted by the slider at 0, saved as name + D_Key.
    static void SaveRoad(string name = "Road") =>
        NewMap("click Add_Road_Curve\nclick Flip\nclick Add_Road_Ramp\nset Slider value 0\nset InputField text " + name + "\nclick Save");

    /// <summary>
    /// Joins block names with single spaces in list order, so one string assertion checks both
    /// which blocks exist and their order.
    /// </summary>
    static string Names(RoadBuilder rb) => string.Join(" ", rb.blocks.Select(b => b.name));

    static void Chained(RoadBuilder rb)
    {
        // Unity's == on Vector3 allows a tiny tolerance, so float drift from rotated blocks does
        // not fail the check. With fewer than two blocks the loop checks nothing.
        for (int i = 1; i < rb.blocks.Count; i++) Assert.True(rb.blocks[i].transform.position == rb.blocks[i - 1].GetEndPosition());
    }

    static void Select(Block b)
    {
        // Invokes the list button's click handler directly, then steps one frame so anything the
        // click leaves to the next update has run before the caller asserts.
        b.bref.GetComponent<Button>().onClick.Invoke();
        Host.Frame();
    }

    /// <summary>
    /// All saved maps are one JSON object under the Testmapx pref, keyed by name plus counter, and
    /// each value is the block list in order.
    /// </summary>
    static Dictionary<string, List<SerializeMap>> Saved() =>
        JsonConvert.DeserializeObject<Dictionary<string, List<SerializeMap>>>(PlayerPrefs.GetString("Testmapx"));

    static string Scene() => SceneManager.GetActiveScene().name;

    [Fact]
    public void NewMapStartsWithStartBlockAndChainsAddedBlocksUpToFifty()
    {
        var rb = NewMap();
        Assert.Equal("Start_Road-block", RoadBuilder.selectedBlock.name);
        // A new map has no history, so Undo starts disabled.
        Assert.False(BuilderUI.Instance.undoButton.interactable);
        Cli.Run("call BuilderUI AddBlock Road_Ramp\ncall BuilderUI AddBlock Road_Curve");
        Assert.Equal("Start_Road-block Road_Ramp Road_Curve", Names(rb));
        // Block numbers and their button labels are 1-based: block 0 carries the number 1.
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i + 1, rb.blocks[i].BlockNumber);
            Assert.Equal((i + 1).ToString(), rb.blocks[i].bref.GetComponentInChildren<Text>().text);
        }
        Chained(rb);
        // Adding a block also selects it.
        Assert.Same(rb.blocks[2], RoadBuilder.selectedBlock);
        // Sixty adds are attempted on a chain of three, but the count stops at 50, so the builder
        // caps the chain there.
        for (int i = 0; i < 60; i++) BuilderUI.Instance.AddBlock("Road_Straight");
        Assert.Equal(50, rb.blocks.Count);
    }

    [Fact]
    public void ListButtonSelectsBlockSetsTheToolsAndEasesTheCamera()
    {
        var rb = NewMap("click Add_Road_Curve\nclick Add_Road_Ramp");
        var ui = BuilderUI.Instance;
        // Colour of the block's first child renderer: the selected block turns grey and the others
        // stay white.
        Color Col(int i) => rb.blocks[i].transform.GetChild(0).GetComponent<Renderer>().material.color;
        // With the ramp last added and selected, the slider is shown and the flip button hidden;
        // selecting the curve swaps them.
        Assert.True(ui.slider.gameObject.activeSelf);
        Assert.False(ui.flipButton.gameObject.activeSelf);
        Select(rb.blocks[1]);
        Assert.Same(rb.blocks[1], RoadBuilder.selectedBlock);
        Assert.Equal(Color.grey, Col(1));
        Assert.Equal(Color.white, Col(2));
        Assert.False(ui.slider.gameObject.activeSelf);
        Assert.True(ui.flipButton.gameObject.activeSelf);
        var cam = rb.cam;
        Assert.Same(rb.blocks[1].transform, cam.uoc.target);
        // The camera eases toward cam.uoc. After 5 frames it has not reached that position, and
        // after 30 frames in total it has.
        Host.Frames(5);
        Assert.False(cam.transform.position == cam.uoc.transform.position);
        Host.Frames(25);
        Assert.True(cam.transform.position == cam.uoc.transform.position);
    }

    [Fact]
    public void SliderTiltsTheSelectedRamp()
    {
        var rb = NewMap("click Add_Road_Ramp\nset Slider value 0\nclick Add_Road_Straight");
        // A slider value of 0 gives the ramp a 22.5 degree tilt about z, and the straight added
        // after it inherits the same rotation.
        Assert.Equal(22.5f, rb.blocks[1].angle);
        Assert.Equal(22.5f, rb.blocks[1].transform.eulerAngles.z, 3);
        Assert.Equal(22.5f, rb.blocks[2].transform.eulerAngles.z, 3);
        Chained(rb);
        Select(rb.blocks[1]);
        // Reselecting the ramp sets the slider to 0 again while the stored angle stays 22.5.
        Assert.Equal(0f, Object.FindObjectOfType<BuilderUI>().slider.value);
        Assert.Equal(22.5f, rb.blocks[1].angle);
    }

    [Fact]
    public void FlipButtonMirrorsTheCurveAndTheChainFollows()
    {
        var rb = NewMap("click Add_Road_Curve\nclick Flip\nclick Add_Road_Straight");
        var curve = rb.blocks[1];
        Assert.True(curve.flipped);
        // The flip is stored as a z scale of -1.
        Assert.Equal(-1f, curve.transform.localScale.z);
        // Worked case: while the curve is flipped, the straight after it starts at (5,0,5);
        // unflipping moves it to (5,0,15), so flipping repositions the following block.
        Assert.True(rb.blocks[2].transform.position == new Vector3(5, 0, 5));
        Select(curve);
        Cli.Run("click Flip");
        Assert.False(curve.flipped);
        Assert.True(rb.blocks[2].transform.position == new Vector3(5, 0, 15));
        Chained(rb);
    }

    [Fact]
    public void DeleteRemovesTheSelectedBlockButKeepsTheLastOne()
    {
        var rb = NewMap("click Add_Road_Straight\nclick Add_Road_Curve");
        var straight = rb.blocks[1];
        Select(straight);
        // Deleting the straight selects the block before it and deactivates the block and its list
        // button. The undo test later expects this same object back.
        Cli.Run("click Delete");
        Assert.Equal("Start_Road-block Road_Curve", Names(rb));
        Assert.Same(rb.blocks[0], RoadBuilder.selectedBlock);
        Assert.False(straight.gameObject.activeSelf || straight.bref.gameObject.activeSelf);
        // The curve moves back to (0,0,10), where the start block ends.
        Assert.True(rb.blocks[1].transform.position == new Vector3(0, 0, 10));
        // The first delete removes the selected start block. The remaining two leave the curve in
        // place, so the last block is never deleted, and it moves to the origin.
        Cli.Run("click Delete\nclick Delete\nclick Delete");
        Assert.Equal("Road_Curve", Names(rb));
        Assert.True(rb.blocks[0].transform.position == Vector3.zero);
    }

    [Fact]
    public void UndoReversesTheLatestOfMixedAddsAndDeletes()
    {
        var rb = NewMap("click Add_Road_Straight\nclick Add_Road_Curve");
        var straight = rb.blocks[1];
        Select(straight);
        // Delete, add, then undo: only the ramp, the latest step, is reversed.
        Cli.Run("click Delete\nclick Add_Road_Ramp\nclick Undo");
        Assert.Equal("Start_Road-block Road_Curve", Names(rb));
        // The second undo restores the deleted straight to its old slot as the same object,
        // selects it and shows its list button again.
        Cli.Run("click Undo");
        Assert.Equal("Start_Road-block Road_Straight Road_Curve", Names(rb));
        Assert.Same(straight, RoadBuilder.selectedBlock);
        Assert.True(straight.bref.gameObject.activeSelf);
        Chained(rb);
        // Two deletes in a row come back one at a time; the start block's add is no step.
        Select(rb.blocks[2]);
        Cli.Run("click Delete\nclick Delete\nclick Undo");
        Assert.Equal("Start_Road-block Road_Straight", Names(rb));
        Cli.Run("click Undo");
        Assert.Equal("Start_Road-block Road_Straight Road_Curve", Names(rb));
        // Two more undos reverse the curve and straight adds. The start block stays, and Undo is
        // disabled once history is empty.
        Cli.Run("click Undo\nclick Undo");
        Assert.Equal("Start_Road-block", Names(rb));
        Assert.False(BuilderUI.Instance.undoButton.interactable);
    }

    [Fact]
    public void EachVisitOfTheBuilderStartsWithNoHistory()
    {
        // Builds Start plus Straight (the curve is undone), saves it as Old0, then reloads Demo to
        // edit that map.
        NewMap("click Add_Road_Straight\nclick Add_Road_Curve\nclick Undo\nset InputField text Old\nclick Save\npref MapToEdit Old0\nscene Demo");
        // The redo step from the previous visit must not produce error output here.
        Assert.DoesNotContain("error", Cli.Run("click Redo"));
        Cli.Run("click Add_Road_Ramp\nclick Undo");
        // Only the ramp is undone, and the loaded blocks are no steps, so Undo is disabled
        // afterward.
        Assert.Equal("Start_Road-block Road_Straight", Names(Builder()));
        Assert.False(BuilderUI.Instance.undoButton.interactable);
    }

    [Fact]
    public void RedoReappliesUndoneActionsUntilANewActionClearsThem()
    {
        // Trace: the straight is added and deleted, the curve is added, undo removes the curve,
        // undo restores the straight, and redo deletes it again, leaving only Start.
        var rb = NewMap("click Add_Road_Straight\nclick Delete\nclick Add_Road_Curve\nclick Undo\nclick Undo\nclick Redo");
        Assert.Equal("Start_Road-block", Names(rb));
        Cli.Run("click Redo");
        Assert.Equal("Start_Road-block Road_Curve", Names(rb));
        Chained(rb);
        // Two undos remove the curve and restore the straight. The ramp add then clears the redo
        // list, so the final Redo changes nothing.
        Cli.Run("click Undo\nclick Undo\nclick Add_Road_Ramp\nclick Redo");
        Assert.Equal("Start_Road-block Road_Straight Road_Ramp", Names(rb));
    }

    [Fact]
    public void SaveStoresTheMapUnderNameAndCounter()
    {
        // Saving twice under the same name gives Road0 and then Road1, because the counter in
        // D_Key is appended and then raised, ending at 2.
        SaveRoad();
        Cli.Run("click Save");
        var maps = Saved();
        Assert.Equal(new[] { "Road0", "Road1" }, maps.Keys);
        Assert.Equal("Start_Road-block Road_Curve Road_Ramp", string.Join(" ", maps["Road0"].Select(m => m.BlockName)));
        // Each saved entry keeps the curve's flip flag and the ramp's 22.5 angle.
        Assert.True(maps["Road0"][1].flipped);
        Assert.Equal(22.5f, maps["Road0"][2].Angle);
        Assert.Equal(2, PlayerPrefs.GetInt("D_Key"));
    }

    [Fact]
    public void EditingASavedMapRebuildsItAndSavesItAgainUnchanged()
    {
        SaveRoad();
        // MapToEdit names the saved key that Demo rebuilds on load.
        Cli.Run("pref MapToEdit Road0\nscene Demo");
        var rb = Builder();
        var ui = BuilderUI.Instance;
        Assert.Equal("Start_Road-block Road_Curve Road_Ramp", Names(rb));
        // There is one list button per rebuilt block.
        Assert.Equal(3, ui.scrollView.childCount);
        Assert.True(rb.blocks[1].flipped && rb.blocks[1].transform.localScale.z == -1);
        Assert.Equal(22.5f, rb.blocks[2].transform.eulerAngles.z, 3);
        Chained(rb);
        Assert.False(ui.undoButton.interactable);
        Cli.Run("set InputField text Road\nclick Save");
        // Saving the rebuilt map unchanged produces JSON identical to the first save.
        Assert.Equal(JsonConvert.SerializeObject(Saved()["Road0"]), JsonConvert.SerializeObject(Saved()["Road1"]));
        // The last block is selected: Delete removes it and Undo brings it back.
        Cli.Run("click Delete");
        Assert.Equal("Start_Road-block Road_Curve", Names(rb));
        Cli.Run("click Undo");
        Assert.Equal("Start_Road-block Road_Curve Road_Ramp", Names(rb));
    }

    [Fact]
    public void CityDrivesTheSavedMapOnlyForTrafficType15()
    {
        SaveRoad();
        // With TrafficType 15 the city scene builds the map named by MapLoad. With 0, the reload
        // below builds none.
        Cli.Run("pref TrafficType 15\npref MapLoad Road0\nscene 3_T_mapCity");
        var rb = Builder();
        Assert.Equal(3, rb.blocks.Count);
        Chained(rb);
        Cli.Run("pref TrafficType 0\nscene 3_T_mapCity");
        Assert.Empty(Builder().blocks);
        // A first start has no edit target yet: nothing to edit, and no error.
        Cli.Reset(null);
        var log = new List<string>();
        // The host log goes to a list only for this scene load, then back to the console.
        Host.Log = log.Add;
        Cli.Run("scene 3_T_mapCity");
        Host.Log = System.Console.WriteLine;
        Assert.Empty(Builder().blocks);
        Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void PlayerOnePutsTheMapAndLaterPlayersRebuildIt()
    {
        SaveRoad();
        // The first player in a fresh room builds the saved map. Spawned blocks carry a (Clone)
        // suffix, which is stripped before comparing names, and the room's CM property is copied
        // for the next player.
        Cli.Run("pref MapLoad Road0\nscene Online\nframes 1\ncall NetWearkManegar Loopy Mine 9 0\nframes 3");
        Assert.Equal("Start_Road-block Road_Curve Road_Ramp", string.Join(" ", Builder().blocks.Select(b => b.name.Replace("(Clone)", ""))));
        string cm = (string)PhotonNetwork.room.customProperties["CM"];
        Cli.Reset(null);
        // A fresh world joins an existing room as player 2. It builds nothing until CM is set,
        // then has all three blocks one frame later.
        Cli.Run("room Theirs 1 8 M=9\nscene Online\nframes 1\ncall NetWearkManegar Loopy Theirs 0 0\nframes 3");
        Assert.Equal(2, PhotonNetwork.player.ID);
        Assert.Empty(Builder().blocks);
        PhotonNetwork.room.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "CM", cm } });
        Host.Frame();
        Assert.Equal(3, Builder().blocks.Count);
        Chained(Builder());
        // A room on a stock map shares nothing, whatever map was driven last.
        SaveRoad();
        Cli.Run("pref MapLoad Road0\nscene Online\nframes 1\ncall NetWearkManegar Loopy City 2 0\nframes 3");
        Assert.Empty(Builder().blocks);
    }

    /// <summary>
    /// List rows under the levels parent, in child order.
    /// </summary>
    static LevelsButtons[] Rows() => Object.FindObjectOfType<LevelsManG>().LevelsParint.GetComponentsInChildren<LevelsButtons>();

    [Fact]
    public void MapListShowsShapedNamesAndKeepsRawKeys()
    {
        Cli.Reset(null);
        Cli.Run("scene 1_gameUi");
        Assert.Empty(Rows());
        // The first map is saved under a non-Latin name and the second under B, sharing one
        // counter. Row keys keep the raw text plus counter, while labels show the shaped, reversed
        // form.
        SaveRoad("طريق");
        Cli.Run("set InputField text B\nclick Save\nscene 1_gameUi");
        Assert.Equal(new[] { "طريق0", "B1" }, Rows().Select(r => r.RealMapNmae));
        Assert.Equal(new[] { "0ﻖﻳﺮﻃ", "B1" }, Rows().Select(r => r.MapNmae.text));
    }

    [Fact]
    public void DeletingAMapRebuildsTheListAndLaterSavesStillWork()
    {
        NewMap("set InputField text A\nclick Save\nset InputField text B\nclick Save\nscene 1_gameUi");
        // Deleting the first row removes A0, and one frame later the list is rebuilt with only B1.
        Rows()[0].DeleteBt.onClick.Invoke();
        Host.Frame();
        Assert.Equal(new[] { "B1" }, Rows().Select(r => r.RealMapNmae));
        // Saving B again gives B2: the counter continues from 2 instead of reusing a freed number.
        Cli.Run("scene Demo\nset InputField text B\nclick Save");
        Assert.Equal(new[] { "B1", "B2" }, Saved().Keys);
    }

    [Fact]
    public void PickingAMapFadesOutAndLoadsItsScene()
    {
        SaveRoad();
        Cli.Run("scene 1_gameUi");
        // Picking a row sets TrafficType 15 and MapLoad at once, but the scene waits for the fade:
        // it is still 1_gameUi after 30 frames and the city after 45.
        Rows()[0].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(15, PlayerPrefs.GetInt("TrafficType"));
        Assert.Equal("Road0", PlayerPrefs.GetString("MapLoad"));
        Host.Frames(30);
        Assert.Equal("1_gameUi", Scene());
        Host.Frames(15);
        Assert.Equal("3_T_mapCity", Scene());
        Assert.Equal(3, Builder().blocks.Count);
        Cli.Run("scene 1_gameUi");
        // Edit sets MapToEdit to the row key and opens the builder with that map's blocks.
        Rows()[0].EditBt.onClick.Invoke();
        Host.Frames(45);
        Assert.Equal("Road0", PlayerPrefs.GetString("MapToEdit"));
        Assert.Equal(3, Builder().blocks.Count);
        Cli.Run("scene 1_gameUi\nclick NewMap\nframes 45");
        Assert.Equal("Start_Road-block", Names(Builder()));
        // From the online menu, picking a row stays in Online and swaps the map-select panel for
        // the create panel.
        Cli.Run("scene Online\ncall OnlineMenu OMenu 1");
        Host.Frames(2);
        var lm = Object.FindObjectOfType<LevelsManG>();
        Rows()[0].GetComponent<Button>().onClick.Invoke();
        Host.Frames(45);
        Assert.Equal("Online", Scene());
        Assert.True(lm.creatMenu.activeSelf);
        Assert.False(lm.MapSelect.activeSelf);
    }

    [Fact]
    public void ScreenFadesInOnLoadAndOutBeforeALoad()
    {
        Cli.Reset(null);
        Cli.Run("scene 1_gameUi");
        var ll = Camera.main.GetComponent<LoadLevel>();
        // Reads LoadLevel's private alpha field through reflection.
        float Alpha() => (float)typeof(LoadLevel).GetField("alpha", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ll);
        // Worked numbers: each frame changes alpha by 0.8 × 0.02 = 0.016, so the first frame
        // leaves 0.984 and 80 frames (1.28) clamp it at 0. After beginFade(1), 25 frames give 25 ×
        // 0.016 = 0.4.
        Assert.Equal(1 - 0.8f * 0.02f, Alpha(), 4);
        Host.Frames(80);
        Assert.Equal(0, Alpha());
        ll.beginFade(1);
        Host.Frames(25);
        Assert.Equal(0.4f, Alpha(), 4);
        // Loading a scene sets timeScale back to 1 even when it was 0.
        Time.timeScale = 0;
        Host.LoadScene("StarterScene");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void BackKeyLoadsTheStarterScene()
    {
        // Escape in the builder loads the starter scene.
        NewMap("key Escape");
        Assert.Equal("StarterScene", Scene());
    }
}
