/*
 * Chooses a map and traffic setup when the scene starts, using the integer saved under
 * TrafficType, and removes the objects that setup does not use. Values 0 to 3 hand one
 * TSMainManager to the spawner and load a map prefab. Values 4 to 10 and 17 load a prefab and
 * remove both traffic managers, the spawner and this object. Value 16 reuses EndLissMap instead of
 * loading a prefab. Other values leave the scene unchanged.
 */
using UnityEngine;

public class SwitchLineTraffic : MonoBehaviour
{
    /// <summary>
    /// Each of these four managers belongs to one of the values 0 to 3, and the chosen one is
    /// activated and given to TrafficSys.
    /// </summary>
    public TSMainManager CityTraffic;
    public TSMainManager DesertTraffic;
    public TSMainManager BigCity;
    public TSMainManager ChalngMap;
    public TSTrafficSpawner TrafficSys;
    /// <summary>
    /// Every handled value destroys this object except 16, which activates it instead.
    /// </summary>
    public GameObject EndLissMap;

    private void Awake()
    {
        // PlayerPrefs.GetInt returns 0 when the key was never saved, so a first run takes the
        // value 0 branch.
        int num = PlayerPrefs.GetInt("TrafficType");
        if (num == 1)
        {
            // The manager is assigned before the spawner's object is activated, so any Awake or
            // OnEnable that runs on activation already sees this manager.
            TrafficSys.manager = DesertTraffic;
            DesertTraffic.gameObject.SetActive(true);
            TrafficSys.gameObject.SetActive(true);
            // Resources.Load returns null for a path it cannot find, and Instantiate then throws,
            // so the rest of the branch does not run.
            Instantiate(Resources.Load("NewMaps/Desert_Level"));
            Destroy(BigCity.gameObject);
            Destroy(CityTraffic.gameObject);
            Destroy(EndLissMap);
            // This runs last in each branch; it works asynchronously and frees loaded assets that
            // nothing references any more.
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
            Instantiate(Resources.Load("NewMaps/CityPrefap"));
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
            Instantiate(Resources.Load("NewMaps/New_City_Update_071"));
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
            Instantiate(Resources.Load("NewMaps/thaerStreet"));
            Destroy(EndLissMap);
            Resources.UnloadUnusedAssets();
            return;
        }

        if (num == 4)
        {
            // From value 4 on, no traffic is used: both managers and the spawner are destroyed and
            // no manager is assigned.
            Destroy(CityTraffic.gameObject);
            Destroy(DesertTraffic.gameObject);
            Destroy(TrafficSys.gameObject);
            // Destroy takes effect at the end of the frame, so removing this component's own
            // object here does not stop the rest of Awake.
            Destroy(gameObject);
            Instantiate(Resources.Load("NewMaps/waterfrontMap"));
            Destroy(EndLissMap);
            Resources.UnloadUnusedAssets();
            return;
        }

        if (num == 5)
        {
            // Values 5 to 10 and 17 repeat the steps of value 4 with a different prefab path,
            // loading the map before the destroys.
            Instantiate(Resources.Load("NewMaps/CityPrefap"));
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
            Instantiate(Resources.Load("NewMaps/Desert_Level"));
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
            Instantiate(Resources.Load("NewMaps/Desert_2"));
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
            Instantiate(Resources.Load("NewMaps/Nazla"));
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
            Instantiate(Resources.Load("NewMaps/EnvBack"));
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
            Instantiate(Resources.Load("NewMaps/tafger_final"));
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
            // No prefab is loaded here; the EndLissMap object already in the scene becomes the
            // map.
            EndLissMap.SetActive(true);
            Resources.UnloadUnusedAssets();
            return;
        }

        if (num == 17)
        {
            Instantiate(Resources.Load("NewMaps/Circle_Road_Final"));
            Destroy(CityTraffic.gameObject);
            Destroy(DesertTraffic.gameObject);
            Destroy(TrafficSys.gameObject);
            Destroy(gameObject);
            Destroy(EndLissMap);
            Resources.UnloadUnusedAssets();
        }
    }
}
