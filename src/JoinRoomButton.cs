/*
 * Holds one room's name, map number and weather number, and passes them to NetWearkManegar.Loopy
 * when JoinRoom is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoinRoomButton : MonoBehaviour
{
    public NetWearkManegar netWearkManegar;
    public string RoomName;
    public int MapNumper;
    public int WeatherNum;

    public Text roomN;

    void Awake()
    {
        // The scene must contain an object tagged TrafficCar.
        netWearkManegar = GameObject.FindGameObjectWithTag("TrafficCar").GetComponent<NetWearkManegar>();
    }

    public void JoinRoom()
    {
        netWearkManegar.Loopy(RoomName, MapNumper, WeatherNum);
    }
}
