// Stand-in for Photon PUN 1's PhotonNetwork, rooms and players: an in-process game server. Connecting
// takes a frame; the host fills the room list (AddRoom) and makes players leave (PlayerLeaves).
using System.Collections.Generic;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;

public enum ConnectionState { Disconnected, Connecting, Connected }

public class PhotonPlayer
{
    public int ID;
    public string name;

    public PhotonPlayer(int id, string name) { ID = id; this.name = name; }
}

public class RoomInfo
{
    public string name;
    public int maxPlayers;
    public Hashtable customProperties = new Hashtable();
    public List<PhotonPlayer> players = new List<PhotonPlayer>();

    public int playerCount => players.Count;
}

public class Room : RoomInfo
{
    public void SetCustomProperties(Hashtable props)
    {
        foreach (var p in props) customProperties[p.Key] = p.Value;
    }
}

public class RoomOptions
{
    public byte MaxPlayers;
    public Hashtable CustomRoomProperties;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public static class PhotonNetwork
{
    static int connectFrame;
    static List<Room> rooms;

    public static PhotonPlayer player { get; private set; }
    public static Room room { get; private set; }

    static PhotonNetwork() { Reset(); }

    public static bool connected => connectFrame >= 0 && Time.frameCount != connectFrame;
    public static ConnectionState connectionState => connected ? ConnectionState.Connected : connectFrame >= 0 ? ConnectionState.Connecting : ConnectionState.Disconnected;
    public static bool inRoom => room != null;
    public static bool isMasterClient => inRoom && room.players.IndexOf(player) == 0;
    public static double time => Time.time;

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connectFrame >= 0) return false;
        connectFrame = Time.frameCount;
        return true;
    }

    public static RoomInfo[] GetRoomList() => connected ? rooms.ToArray() : new RoomInfo[0];

    // Joins the named room as its next player, or creates it (this client becomes player 1).
    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        Room r = rooms.Find(x => x.name == roomName);
        if (!connected || inRoom || r != null && r.playerCount >= r.maxPlayers) return false;
        if (r == null)
        {
            rooms.Add(r = new Room { name = roomName, maxPlayers = roomOptions.MaxPlayers });
            r.SetCustomProperties(roomOptions.CustomRoomProperties);
        }
        player.ID = r.playerCount == 0 ? 1 : r.players[r.playerCount - 1].ID + 1;
        r.players.Add(player);
        room = r;
        return true;
    }

    // A network copy of a Resources prefab owned by this client (its views get fresh IDs before Awake).
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        GameObject prefab = Resources.Load<GameObject>(prefabName);
        PhotonView[] views = prefab.GetComponentsInChildren<PhotonView>(true);
        foreach (PhotonView v in views)
        {
            v.ownerId = player.ID;
            v.viewID = ++PhotonView.lastId;
        }
        GameObject go = (GameObject)Object.Instantiate(prefab, position, rotation);
        foreach (PhotonView v in views) v.ownerId = v.viewID = 0;
        return go;
    }

    // Host: a fresh server (no rooms) and a disconnected client.
    public static void Reset()
    {
        connectFrame = -1;
        rooms = new List<Room>();
        room = null;
        player = new PhotonPlayer(-1, "");
        PhotonView.buffered.Clear();
    }

    // Host: another player's room on the server (players 1..playerCount); replaces one of the same name.
    public static void AddRoom(string name, int playerCount, int maxPlayers, Hashtable props)
    {
        rooms.RemoveAll(x => x.name == name);
        Room r = new Room { name = name, maxPlayers = maxPlayers };
        for (int i = 1; i <= playerCount; i++) r.players.Add(new PhotonPlayer(i, "Player" + i));
        r.SetCustomProperties(props);
        rooms.Add(r);
    }

    // Host: player id leaves this client's room; every behaviour gets OnPhotonPlayerDisconnected(player).
    public static void PlayerLeaves(int id)
    {
        PhotonPlayer p = room.players.Find(x => x.ID == id);
        room.players.Remove(p);
        foreach (MonoBehaviour b in Object.FindObjectsOfType(typeof(MonoBehaviour)))
            b.GetType().GetMethod("OnPhotonPlayerDisconnected", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, new object[] { p });
    }
}
