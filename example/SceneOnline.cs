// Scene "Online" lobby part (OnlineMenu, room list, network object, weather) and the cars' online extras.
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void OnlinePrefabs()
    {
        // A room row: four children with a Text each (name, map, weather, players); clicking joins.
        var row = UI<Button>("RoomRow", null);
        ((RectTransform)row.transform).sizeDelta = new Vector2(300, 40);
        var join = row.gameObject.AddComponent<JoinRoomButton>();
        foreach (var n in new[] { "RoomName", "RoomMap", "RoomWeather", "PlayerCount" }) Text(n, row.transform);
        join.roomN = row.transform.GetChild(0).GetComponent<Text>();
        row.onClick.AddListener(join.JoinRoom);
        Prefab("UI/RoomRow", row.gameObject);

        // Passenger seats in every interior: the seat and the leg and thigh points the IK pins, all free.
        for (int i = 0; i < 5; i++)
        {
            var inter = Resources.Load<GameObject>("Interiors/Interior00" + i).GetComponent<InteriorScript>();
            inter.DetaCh = new DetaSerializ();
            for (int k = 0; k < 4; k++)
            {
                var seat = Obj("Seat" + k, inter.transform).transform;
                seat.localPosition = new Vector3(k % 2 == 0 ? -0.4f : 0.4f, 0.5f, k < 2 ? 0.3f : -0.6f);
                Transform P(string n) => Obj(n, seat).transform;
                inter.DetaCh.raw[k] = new DetaSerializ.DataRaw { PlayerPos = seat, Leftleg = P("Leftleg"), rightLeg = P("rightLeg"), LeftThigh = P("LeftThigh"), RightThigh = P("RightThigh"), IsEmpty = true };
            }
        }
    }

    // A network car with voice, tagged "PlayerCar", with a body box the on-foot raycast hits.
    static partial void CarOnline(GameObject car)
    {
        car.tag = "PlayerCar";
        car.AddComponent<PhotonView>();
        car.AddComponent<PhotonVoiceRecorder>();
        car.AddComponent<PhotonVoiceSpeaker>();
        var box = car.GetComponent<RCCCarControllerV2>().chassis.AddComponent<BoxCollider>();
        (box.center, box.size) = (new Vector3(0, 2, 0), new Vector3(2, 5, 4.6f));
    }

    static partial void OnlineLobby()
    {
        var net = NetObject();

        var canvas = Obj("OnlineCanvas");
        var om = canvas.AddComponent<OnlineMenu>();
        om.Mcanvas = canvas;
        om.ConnectionState = Text("ConnectionState", Panel("StatusPanel", canvas.transform, true).transform);
        var jc = om.OnlineMenuJoinCreat = Panel("OnlineMenuJoinCreat", canvas.transform);
        om.mainMenu = Panel("mainMenu", jc.transform, true);
        om.JoinMenu = Panel("JoinMenu", jc.transform);
        om.searchMenu = Panel("searchMenu", jc.transform);
        // The map list and create menu may come from the road part of this scene.
        om.MapSelect = Shared("MapSelect");
        om.creatMenu = Shared("creatMenu");
        foreach (var g in new[] { om.MapSelect, om.creatMenu })
        {
            g.transform.SetParent(jc.transform, false);
            g.SetActive(false);
        }
        om.UserName = Field("UserName", om.creatMenu.transform, "Player");
        om.UserName2 = Field("UserName2", om.JoinMenu.transform, "Player");
        om.PlyersNum = Text("PlyersNum", om.creatMenu.transform, "2");

        var list = Add<ScrollRectItemsAdapterExample>("RoomList", om.JoinMenu.transform);
        var content = Obj("Content", list.transform).AddComponent<RectTransform>();
        typeof(ScrollRectItemsAdapterExample).GetField("_ScrollRectAdapterParams", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(list, new ScrollRectItemsAdapterExample.MyParams
            {
                content = content,
                itemPrefab = (RectTransform)Resources.Load<GameObject>("UI/RoomRow").transform,
                randomizeHeightsToggle = UI<Toggle>("RandomHeights", om.JoinMenu.transform),
                SearchText = Text("SearchText", om.searchMenu.transform)
            });

        // The weather of the game world, and the world's own objects, come once the player plays.
        var storm = Obj("UniStorm");
        storm.AddComponent<UniStormMobileWeatherSystem_C>();
        storm.AddComponent<UnistormScript>().Netx = net;
        storm.SetActive(false);
        // The main camera spawns my car once in a room.
        var hud = Obj("OnlineHud").transform;
        var change = CarRig(MainCamera(), hud);
        change.UIButtons.InCarButtons = new[] { Button("Gas", hud, "Gas").gameObject };
        change.UIButtons.OutCarButtons = change.UIButtons.OutCarButtons.Append(Off(Obj("Jump", hud))).ToArray();

        // Another player's car (player 1, the room's host), parked ahead on my left, with its owner's
        // decals and wheels as data text; it arrives with the world.
        var other = Object.Instantiate(Resources.Load<GameObject>(CarPaths[0]), new Vector3(-1.5f, 0, 8), Quaternion.identity);
        other.name = "OtherCar";
        other.GetComponent<PhotonView>().ownerId = 1;
        var rcc = other.GetComponent<RCCCarControllerV2>();
        rcc.canControl = false;
        other.transform.Find("PlayerMe").GetComponent<RootMotion.Demos.UserControlThirdPerson>().enabled = false;
        rcc.WheelsDeta = JsonConvert.SerializeObject(new DecalSaveLoad.Wheelserialization
        {
            SwapWheelsFrontRear = new Vector2(-0.9f, -1), FrontRearWheelWidth = new Vector2(225, 275), FrontRearrimsize = new Vector2(18, 19),
            FrontRearprofile = new Vector2(40, 35), FrontRearWheelCollider = new Vector2(0.34f, 0.36f), WheelAndDiskTixture = new Vector2(3, 2),
            RimNunAndCamber = new Vector2(4, 7), RimColor = "#FF0000", GlassColor = "#00FF00", WheelCamber = 5, WheelsType = 2, WheelsSmokeColor = 3
        });
        rcc.DecalsDeta = JsonConvert.SerializeObject(new[] {
            new DecalSaveLoad.Decalsserialization(new Vector3(0, 1, 1), Quaternion.identity, Vector3.one, "#FFFF00", 5),
            new DecalSaveLoad.Decalsserialization(new Vector3(0.5f, 1, -1), Quaternion.Euler(0, 90, 0), new Vector3(2, 2, 2), "#0000FF", 2) });
        Off(other);

        var play = Button("Play", jc.transform, "Play");
        play.onClick.AddListener(() => { storm.SetActive(true); other.SetActive(true); });
        play.onClick.AddListener(() => om.OMenu(10));
    }
}
