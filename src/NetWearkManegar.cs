using System.Collections;
using UnityEngine;
using RoadSystem;

/// <summary>
/// Online network manager, on the object tagged "TrafficCar" (with a PhotonView). Connects on Start
/// and joins or creates rooms for the lobby's room rows.
/// </summary>
public class NetWearkManegar : Photon.PunBehaviour
{
    // The room's weather code; UnistormScript reads it on copies that are not this client's.
    public int WeatherNumber;

    IEnumerator Start()
    {
        PhotonNetwork.ConnectUsingSettings("1.0");
        // A scene with a road builder shares its map once a room on map code 9 (custom map) is joined.
        if (BuilderUI.Instance != null)
        {
            yield return new WaitUntil(() => PhotonNetwork.inRoom);
            if (Equals(PhotonNetwork.room.customProperties["M"], 9))
                StartCoroutine(BuilderUI.Instance.Sendm());
        }
    }

    /// <summary>
    /// Joins the room; a room that does not exist yet is created with the map and weather codes
    /// under "M" and "W", which the room list reads back.
    /// </summary>
    public void Loopy(string room, int map, int weather)
    {
        WeatherNumber = weather;
        ExitGames.Client.Photon.Hashtable props = new ExitGames.Client.Photon.Hashtable() { { "M", map }, { "W", weather } };
        PhotonNetwork.JoinOrCreateRoom(room, new RoomOptions() { MaxPlayers = 8, CustomRoomProperties = props }, TypedLobby.Default);
    }
}
