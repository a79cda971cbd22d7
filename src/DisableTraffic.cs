/*
 * In Awake, Traffic stays active only if the stored TatweefOrNot value is 1; otherwise it is
 * destroyed, including when the key was never saved and reads as 0.
 */
using UnityEngine;

public class DisableTraffic : MonoBehaviour
{
    public GameObject Traffic;
    // Use this for initialization
    public void Awake ()
    {
        if(PlayerPrefs.GetInt("TatweefOrNot") == 1)
        {
            Traffic.SetActive(true);
        }
        else
        {
            Destroy(Traffic);
        }
	}
	

}
