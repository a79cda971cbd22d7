/*
 * Ends the game the first time this car hits an object tagged TrafficCar, but only when the saved
 * TrafficType is 3 and free mode is off. In any other case, Awake removes the Rigidbody and this
 * component.
 */
using UnityEngine;
using CnControls;
using PathologicalGames;

public class CollisionCar : MonoBehaviour
{
    /// <summary>
    /// Cleared after the first traffic hit so GameOver runs only once.
    /// </summary>
    bool IsKiked = true;
    private void Awake()
    {
        int TrafficType = PlayerPrefs.GetInt("TrafficType");
        if (TrafficType != 3)
        {
            Destroy(gameObject.GetComponent<Rigidbody>());
            Destroy(gameObject.GetComponent<CollisionCar>());
        }
        else
        {
            if (PlayerPrefs.GetInt("IsfreeMode") == 1)
            {
                Destroy(gameObject.GetComponent<Rigidbody>());
                Destroy(gameObject.GetComponent<CollisionCar>());
            }
            }
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "TrafficCar" && IsKiked)
        {
            GameObject.FindGameObjectWithTag("GameMan").GetComponent<InGameScript_Ui>().GameOver();
            IsKiked = false;

        }
    }
}
