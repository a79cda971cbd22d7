/*
 * After a one-second wait, Start reaches the car held by RCCCarChange, caches its controller and
 * colour data, and shows the gear menu unless GearIs is 0. Gear passes the chosen gear to that
 * controller and shows its current gear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GearChange : MonoBehaviour
{
    RCCCarControllerV2 Mycar;
    ColorPickerTester CarDeta;
    public GameObject gearMenu;
	public Text GearText;
    public GearChange()
    {
    }

    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(1);
        Mycar = GetComponent<RCCCarChange>().instance.GetComponent<RCCCarControllerV2>();
        CarDeta = GetComponent<RCCCarChange>().instance.GetComponent<ColorPickerTester>();
        if (CarDeta.GearIs == 0)
        {
            gearMenu.SetActive(false);
        }
        else
        {
            gearMenu.SetActive(true);
        }
    }

    /// <summary>
    /// Mycar is set only after Start's wait, so calls made before then have no controller to use.
    /// </summary>
    public void Gear(int gearx)
    {
        if (gearx == 1)
        {
            Mycar.GearManual(gearx);
        }
        else
        {
            Mycar.GearManual(gearx);
        }
		// Shows the controller's gear after the call, not the value that was requested.
		GearText.text = Mycar.currentGear.ToString();
    }
}
