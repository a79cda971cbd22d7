/*
 * Shows StopSine when given true and hides it when given false.
 */
using UnityEngine;

public class DesableColl : MonoBehaviour {

    public GameObject StopSine; 

    public void DesableCollx(bool Desable)
    {
        StopSine.SetActive(Desable);
    }
	
}
