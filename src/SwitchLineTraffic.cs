using UnityEngine;

/// <summary>
/// Runs once per scene load and picks the map from the saved "TrafficType" value. Each handled
/// value ends in return, so only one branch runs.
/// </summary>
public class SwitchLineTraffic : MonoBehaviour
{
    public TSMainManager CityTraffic;
    public TSMainManager DesertTraffic;
    public TSMainManager BigCity;
    public TSMainManager ChalngMap;
    public TSTrafficSpawner TrafficSys;
    public GameObject EndLissMap;

    private void Awake()
    {
        // GetInt gives 0 when the key was never saved, so a first run gets the city map with city
        // traffic. Values with no branch (11–15, above 17, negative) spawn no map and destroy
        // nothing.
        int num = PlayerPrefs.GetInt("TrafficType");
        if (num == 1)
        {
            // The manager is set before the spawner is activated, so it is already in place when
            // the spawner's enable callbacks run.
            TrafficSys.manager = DesertTraffic;
            DesertTraffic.gameObject.SetActive(true);
            TrafficSys.gameObject.SetActive(true);
            GameObject gameObject =
                Instantiate(Resources.Load("NewMaps/Desert_Level")) as GameObject;
            Destroy(BigCity.gameObject);
            Destroy(CityTraffic.gameObject);
            Destroy(EndLissMap);
            Resources.UnloadUnusedAssets();
            return;
        }

        if (num == 0)
        {
            TrafficSys.manager = CityTraffic;
            CityTraffic.gameObject.SetActive(true);
            TrafficSys.gameObject.SetActive(true);
            Destroy(DesertTraffic.gameObject);
            Destroy(BigCity.gameObject);
            GameObject gameObject2 =
                Instantiate(Resources.Load("NewMaps/CityPrefap")) as GameObject;
            Destroy(EndLissMap);
            Resources.UnloadUnusedAssets();
            return;
        }

        if (num == 2)
        {
            TrafficSys.manager = BigCity;
            BigCity.gameObject.SetActive(true);
            TrafficSys.gameObject.SetActive(true);
            Destroy(DesertTraffic.gameObject);
            Destroy(CityTraffic.gameObject);
            GameObject gameObject3 = 
                Instantiate(Resources.Load("NewMaps/New_City_Update_071")) as GameObject;
            Destroy(EndLissMap);
            Resources.UnloadUnusedAssets();
            return;
        }

        if (num == 3)
        {
            TrafficSys.manager = ChalngMap;
            ChalngMap.gameObject.SetActive(true);
            TrafficSys.gameObject.SetActive(true);
            Destroy(DesertTraffic.gameObject);
            Destroy(CityTraffic.gameObject);
            GameObject gameObject4 =
                Instantiate(Resources.Load("NewMaps/thaerStreet")) as GameObject;
            Destroy(EndLissMap);
            Resources.UnloadUnusedAssets();
            return;
        }

        if (num == 4)
        {
            // Values 4–10 and 17 load a map with no traffic, so the spawner and both traffic
            // managers are removed.
            Destroy(CityTraffic.gameObject);
            Destroy(DesertTraffic.gameObject);
            Destroy(TrafficSys.gameObject);
            // Destroy waits until the end of the frame, so this method keeps running after its own
            // object is marked for removal.
            Destroy(gameObject);
            GameObject gameObject5 = 
                Instantiate(Resources.Load("NewMaps/waterfrontMap")) as GameObject;
            Destroy(EndLissMap);
            Resources.UnloadUnusedAssets();
            return;
        }

        if (num == 5)
        {
            GameObject gameObject6 =
                Instantiate(Resources.Load("NewMaps/CityPrefap")) as GameObject;
            Destroy(CityTraffic.gameObject);
            Destroy(DesertTraffic.gameObject);
            Destroy(TrafficSys.gameObject);
            Destroy(gameObject);
            Destroy(EndLissMap);
            Resources.UnloadUnusedAssets();
            return;
        }

        if (num == 6)
        {
            GameObject gameObject7 =
                Instantiate(Resources.Load("NewMaps/Desert_Level")) as GameObject;
            Destroy(CityTraffic.gameObject);
            Destroy(DesertTraffic.gameObject);
            Destroy(TrafficSys.gameObject);
            Destroy(gameObject);
            Destroy(EndLissMap);
            Resources.UnloadUnusedAssets();
            return;
        }

        if (num == 7)
        {
            GameObject gameObject8 = 
                Instantiate(Resources.Load("NewMaps/Desert_2")) as GameObject;
            Destroy(CityTraffic.gameObject);
            Destroy(DesertTraffic.gameObject);
            Destroy(TrafficSys.gameObject);
            Destroy(gameObject);
            Destroy(EndLissMap);
            Resources.UnloadUnusedAssets();
            return;
        }

        if (num == 8)
        {
            GameObject gameObject9 =
                Instantiate(Resources.Load("NewMaps/Nazla")) as GameObject;
            Destroy(CityTraffic.gameObject);
            Destroy(DesertTraffic.gameObject);
            Destroy(TrafficSys.gameObject);
            Destroy(gameObject);
            Destroy(EndLissMap);
            Resources.UnloadUnusedAssets();
            return;
        }

        if (num == 9)
        {
            GameObject gameObject10 = 
                Instantiate(Resources.Load("NewMaps/EnvBack")) as GameObject;
            Destroy(CityTraffic.gameObject);
            Destroy(DesertTraffic.gameObject);
            Destroy(TrafficSys.gameObject);
            Destroy(gameObject);
            Destroy(EndLissMap);
            Resources.UnloadUnusedAssets();
            return;
        }

        if (num == 10)
        {
            GameObject gameObject11 =
                Instantiate(Resources.Load("NewMaps/tafger_final")) as GameObject;
            Destroy(CityTraffic.gameObject);
            Destroy(DesertTraffic.gameObject);
            Destroy(TrafficSys.gameObject);
            Destroy(gameObject);
            Destroy(EndLissMap);
            Resources.UnloadUnusedAssets();
            return;
        }

        if (num == 16)
        {
            Destroy(CityTraffic.gameObject);
            Destroy(DesertTraffic.gameObject);
            Destroy(TrafficSys.gameObject);
            Destroy(gameObject);
            // Value 16 uses the map already in the scene instead of loading a prefab. It is the
            // only branch that keeps EndLissMap.
            EndLissMap.SetActive(true);
            Resources.UnloadUnusedAssets();
            return;
        }

        if (num == 17)
        {
            GameObject gameObject13 = 
                Instantiate(Resources.Load("NewMaps/Circle_Road_Final")) as GameObject;
            Destroy(CityTraffic.gameObject);
            Destroy(DesertTraffic.gameObject);
            Destroy(TrafficSys.gameObject);
            Destroy(gameObject);
            Destroy(EndLissMap);
            Resources.UnloadUnusedAssets();
        }
    }
}
