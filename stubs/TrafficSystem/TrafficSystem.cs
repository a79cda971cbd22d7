// Stand-in for Traffic System (TSMainManager, TSTrafficSpawner): the manager's children are lane starts.
using UnityEngine;

public class TSMainManager : MonoBehaviour
{
}

// Once active, puts one traffic car (cycling through TrafficCars) at each lane start of its manager.
public class TSTrafficSpawner : MonoBehaviour
{
    public TSMainManager manager;
    public GameObject[] TrafficCars = new GameObject[0];

    void Start()
    {
        int i = 0;
        foreach (Transform lane in manager.transform)
            Instantiate(TrafficCars[i++ % TrafficCars.Length], lane.position, lane.rotation);
    }
}
