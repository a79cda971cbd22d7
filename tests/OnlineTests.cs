/*
 * Tests the online lobby and car sharing between players against PhotonNetwork's room state,
 * driving everything through Cli commands. Lobby resets the world and opens the Online scene. Game
 * builds on Lobby: it adds a room, joins it from its list row, plays, and returns my
 * CharacterManager. Rows turns the visible room rows into text, and PhotonNetwork.Reset and
 * PhotonView.buffered are used directly to drop the connection and to inspect buffered calls.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests
{
    static string Run(string cmds)
    {
        var o = Cli.Run(cmds);
        Assert.DoesNotContain("error", o);
        return o;
    }

    static OnlineMenu Lobby(string prefs = "")
    {
        Cli.Reset(null);
        Run(prefs + "\nscene Online");
        return Object.FindObjectOfType<OnlineMenu>();
    }

    // The visible room rows: name|map|weather|players.
    static string[] Rows() => Object.FindObjectsOfType<JoinRoomButton>()
        .Select(j => string.Join("|", j.GetComponentsInChildren<Text>().Select(t => t.text))).ToArray();

    // Joined player 1's room "Ali" (map 2, weather 2) from its row, played, my car spawned and got out.
    static CharacterManager Game(string prefs = "")
    {
        Lobby(prefs);
        // The room command takes a name, a player count, a maximum and optional custom properties,
        // so "room Ali 1 8 M=2 W=2" lists as 1/8 with map 2 and weather 2. OMenu 2 opens the join
        // list, CreateListOfRooms builds the rows, and ListItem 0 is the first row.
        Run("room Ali 1 8 M=2 W=2\ncall OnlineMenu OMenu 2\ncall ScrollRectItemsAdapterExample CreateListOfRooms\nclick \"ListItem 0\"\nclick Play");
        var me = Object.FindObjectOfType<RCCCarChange>().instance.GetComponent<CharacterManager>();
        Run("frames 160");
        return me;
    }

    [Fact]
    public void LobbyMenusPlayersWeatherAndConnection()
    {
        var om = Lobby("pref playerName Sam");
        // Until one frame has passed the state reads Connecting and the join/create menu stays
        // hidden.
        Assert.Equal("Connecting", om.ConnectionState.text);
        Assert.False(om.OnlineMenuJoinCreat.activeSelf);
        Assert.Equal("Sam", om.UserName.text);
        Assert.Equal("Sam", om.UserName2.text);
        Run("frames 1");
        Assert.Equal("Connected", om.ConnectionState.text);
        Assert.True(om.OnlineMenuJoinCreat.activeSelf && !om.ConnectionState.transform.parent.gameObject.activeSelf);

        Run("call OnlineMenu OMenu 1");
        Assert.True(om.MapSelect.activeSelf && !om.mainMenu.activeSelf);
        Run("call OnlineMenu OMenu 22");
        Assert.True(om.creatMenu.activeSelf && !om.MapSelect.activeSelf);
        Assert.Equal("مدينة كبيرة", PlayerPrefs.GetString("MapIs"));
        // SetPlayersNumber 2 raises the count and 1 lowers it; eight presses each way show that it
        // stops at 8 and at 2.
        for (int i = 0; i < 8; i++) Run("call OnlineMenu SetPlayersNumber 2");
        Assert.Equal("8", om.PlyersNum.text);
        for (int i = 0; i < 8; i++) Run("call OnlineMenu SetPlayersNumber 1");
        Assert.Equal("2", om.PlyersNum.text);
        Run("call OnlineMenu SetWeathers 3\ncall OnlineMenu OMenu 8\ncall OnlineMenu OMenu 7");
        Assert.Equal(3, PlayerPrefs.GetInt("weather"));
        Assert.True(om.mainMenu.activeSelf && !om.MapSelect.activeSelf);
        Run("call OnlineMenu OMenu 2\ncall OnlineMenu SearchMenu 1");
        Assert.True(om.searchMenu.activeSelf && !om.JoinMenu.activeSelf);
        Run("call OnlineMenu SearchMenu 2\ncall OnlineMenu OMenu 3\ncall OnlineMenu OMenu 10");
        Assert.True(om.mainMenu.activeSelf && !om.JoinMenu.activeSelf && !om.Mcanvas.activeSelf);
    }

    [Fact]
    public void RoomsListedWithShapedNamesAndArabicLabels()
    {
        Lobby();
        Run("room علي 3 8 M=5 W=4\nroom Bob 1 4\ncall OnlineMenu OMenu 2\ncall ScrollRectItemsAdapterExample CreateListOfRooms");
        // An Arabic room name is shown shaped, in the presentation-form text expected here, while
        // JoinRoomButton.RoomName keeps the typed name. A room without M and W still gets map and
        // weather labels.
        Assert.Equal(new[] { "ﻲﻠﻋ|ﺮﻴﺠﻔﺗ|ﺭﺎﻬﻧ|3/8", "Bob|ﺔﻨﻳﺪﻣ ﻂﺧ|ﺮﻃﺎﻣ ﻞﻴﻟ|1/4" }, Rows());
        Assert.Equal(new[] { "علي", "Bob" }, Object.FindObjectsOfType<JoinRoomButton>().Select(j => j.RoomName));
        // Reset drops the connection and its room list, so searching afterwards shows no rows.
        PhotonNetwork.Reset();
        Run("call ScrollRectItemsAdapterExample SearchRoomName");
        Assert.Empty(Rows());
    }

    [Fact]
    public void MapFilterSearchAndEnglishLabelsReuseRows()
    {
        Lobby("pref Lang 1");
        Run("room Ali 1 4 M=3 W=3\nroom ali 2 8 M=12 W=9\nroom Bare 1 2\ncall OnlineMenu OMenu 2\ncall ScrollRectItemsAdapterExample CreateListOfRooms");
        // With Lang 1 the labels are English, and the rows keep the order in which the rooms were
        // added; filtering then reuses the existing row objects.
        Assert.Equal(new[] { "Ali|Desert ST|Rainy Day|1/4", "ali|TestM|TestW|2/8", "Bare|City ST|Rainy Night|1/2" }, Rows());
        var first = Object.FindObjectOfType<JoinRoomButton>();
        Run("call ScrollRectItemsAdapterExample CreateOfMaps 1");
        Assert.Equal(new[] { "Bare|City ST|Rainy Night|1/2" }, Rows());
        Assert.Same(first, Object.FindObjectOfType<JoinRoomButton>());
        Run("set ScrollRectItemsAdapterExample _ScrollRectAdapterParams.SearchText.text ali\ncall ScrollRectItemsAdapterExample SearchRoomName");
        // Searching "ali" keeps only the room named ali, not Ali, and an empty search shows all
        // three rooms again.
        Assert.Equal(new[] { "ali|TestM|TestW|2/8" }, Rows());
        Run("set ScrollRectItemsAdapterExample _ScrollRectAdapterParams.SearchText.text \"\"\ncall ScrollRectItemsAdapterExample SearchRoomName");
        Assert.Equal(3, Rows().Length);
        // With the connection lost the room list is empty, and filtering shows no rows.
        PhotonNetwork.Reset();
        Run("call ScrollRectItemsAdapterExample CreateOfMaps 1");
        Assert.Empty(Rows());
    }

    [Fact]
    public void RowJoinsItsRoomAndTheWorldTakesTheHostsWeather()
    {
        Game("pref weather 4");
        Assert.Equal("Ali", PhotonNetwork.room.name);
        // Joining takes weather 2 from the room's W property over the saved weather 4. Hour 23 and
        // forecaster 6 match what weather code 2 gives in the city tests.
        Assert.Equal(2, Object.FindObjectOfType<NetWearkManegar>().WeatherNumber);
        var sky = Object.FindObjectOfType<UniStormMobileWeatherSystem_C>();
        Assert.Equal((23, 6), (sky.startTimeHour, sky.weatherForecaster));
        Assert.False(Object.FindObjectOfType<OnlineMenu>());
    }

    [Fact]
    public void NewRoomMadeByMeKeepsMapWeatherAndMySavedWeather()
    {
        Lobby("pref weather 4");
        // Loopy Mine 6 1 creates my own room with M=6 and W=1. The sky still uses my saved weather
        // 4: hour 14 and forecaster 8, as code 4 gives in the city tests.
        Run("frames 1\ncall NetWearkManegar Loopy Mine 6 1\nclick Play");
        Assert.Equal((6, 1), ((int)PhotonNetwork.room.customProperties["M"], (int)PhotonNetwork.room.customProperties["W"]));
        var sky = Object.FindObjectOfType<UniStormMobileWeatherSystem_C>();
        Assert.Equal((14, 8), (sky.startTimeHour, sky.weatherForecaster));
    }

    [Fact]
    public void DriverAndPassengerInAndOutAndPushedOutWhenOwnerLeaves()
    {
        var me = Game();
        var other = GameObject.Find("OtherCar");
        var seats = other.GetComponent<CarTexts>().inter.GetComponent<InteriorScript>().DetaCh.raw;
        var body = me.CharIk.transform.parent;
        Assert.False(me.InCar);
        Assert.Null(body.parent);

        // xmx next to OtherCar seats me as a passenger in seat 0: it is not my car, my position is
        // not synced, the other car's body is hidden and the interior camera is shown.
        Run("button xmx");
        Assert.True(me.InCar && !me.IsMyCar);
        Assert.Same(seats[0].PlayerPos, body.parent);
        Assert.False(seats[0].IsEmpty || body.GetComponent<CharacterInput>().SyncPos);
        Assert.False(other.GetComponent<ColorPickerTester>().CarBody.activeSelf);
        Assert.True(body.GetComponent<CharacterInput>().InteriorCam.activeSelf);

        Run("button xmx");
        Assert.True(!me.InCar && seats[0].IsEmpty && body.parent == null);
        Assert.True(other.GetComponent<ColorPickerTester>().CarBody.activeSelf);

        // A short step back brings my own car within reach, so xmx enters it as the driver, with
        // control.
        Run("axis Vertical -1\naxis Vertical 0\nbutton xmx");
        Assert.True(me.InCar && me.IsMyCar);
        Assert.Same(me.GetComponent<CarTexts>().inter.transform, body.parent);
        Assert.True(me.GetComponent<RCCCarControllerV2>().canControl);

        Run("button xmx\naxis Vertical 1\naxis Vertical 0\nbutton xmx");
        Assert.True(me.InCar && !me.IsMyCar && !seats[0].IsEmpty);
        int mine = me.GetComponent<PhotonView>().viewID, car = other.GetComponent<PhotonView>().viewID;
        // My view's buffered calls record each change of seat, with 0 when out and otherwise the
        // car's view ID. In order: out at spawn, OtherCar, out, my car, out, OtherCar.
        Assert.Equal(new[] { 0, car, 0, mine, 0, car }, PhotonView.buffered[mine].Select(r => (int)r.args[0]));

        Run("leave 1");
        Assert.True(!me.InCar && seats[0].IsEmpty && body.parent == null);
        Assert.Equal(0, (int)PhotonView.buffered[mine].Last().args[0]);
    }

    [Fact]
    public void FullCarOrNothingAheadKeepsMeOut()
    {
        var me = Game();
        var seats = GameObject.Find("OtherCar").GetComponent<CarTexts>().inter.GetComponent<InteriorScript>().DetaCh.raw;
        // With every seat marked taken xmx fails, and after turning away there is nothing ahead to
        // enter. Only the spawn entry stays buffered.
        for (int i = 0; i < seats.Length; i++) seats[i].IsEmpty = false;
        Run("button xmx");
        Assert.False(me.InCar);
        Run("axis Horizontal -1\naxis Horizontal 0\nbutton xmx");
        Assert.False(me.InCar);
        Assert.Single(PhotonView.buffered[me.GetComponent<PhotonView>().viewID]);
    }

    [Fact]
    public void RemoteCarReadsDecalsAndWheelsFromItsData()
    {
        var me = Game();
        var other = GameObject.Find("OtherCar");
        var rcc = other.GetComponent<RCCCarControllerV2>();
        // OtherCar is built from its player's data: front wheels at -0.9 and 0.9, rear left at -1,
        // radii of 0.34 and 0.36, camber 5, smoke 3, a red rim and its decals; its third projector
        // stays at zero scale.
        Assert.Equal((-0.9f, 0.9f, -1f), (rcc.FrontLeftWheelCollider.transform.localPosition.x, rcc.FrontRightWheelCollider.transform.localPosition.x, rcc.RearLeftWheelCollider.transform.localPosition.x));
        Assert.Equal((0.34f, 0.36f), (rcc.FrontLeftWheelCollider.radius, rcc.RearRightWheelCollider.radius));
        Assert.Equal((5f, 3), (rcc.CamberValue, rcc.SmokeColorNumber));
        var ct = other.GetComponent<CarTexts>();
        Assert.Equal((2, 225, 275), (ct.WheelsType, ct.TireSizex[1].width, ct.TireSizex[3].width));
        Assert.Equal(Color.red, ct.RimMaterial.color);
        var p = other.GetComponent<DecalCarManager>().DecalRunTime.a_Projector;
        Assert.Equal(new Vector3(0.5f, 1, -1), p[1].transform.localPosition);
        Assert.Equal((5, 2), (p[0].uv1RectangleIndex, p[1].uv1RectangleIndex));
        Assert.Equal(new Color(1, 1, 0), p[0].vertexColor);
        Assert.Equal(Vector3.zero, p[2].transform.localScale);

        var mine = me.GetComponent<RCCCarControllerV2>();
        // My own car keeps its defaults (front left wheel at -0.8, no camber, first decal at zero
        // scale), so the other car's data does not reach mine.
        Assert.Equal((-0.8f, 0f), (mine.FrontLeftWheelCollider.transform.localPosition.x, mine.CamberValue));
        Assert.Equal(Vector3.zero, me.GetComponent<DecalCarManager>().DecalRunTime.a_Projector[0].transform.localScale);
    }
}
