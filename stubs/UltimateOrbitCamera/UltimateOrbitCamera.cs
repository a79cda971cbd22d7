// Stand-in for Ultimate Orbit Camera: keeps distance (within min/max) from its target, looking at it.
using UnityEngine;

public class UltimateOrbitCamera : MonoBehaviour
{
    public Transform target;
    public float distance = 10, minDistance = 1, maxDistance = 30;

    void LateUpdate()
    {
        if (!target) return;
        distance = Mathf.Clamp(distance, minDistance, maxDistance);
        transform.position = target.position - transform.forward * distance;
    }
}
