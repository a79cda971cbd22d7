// Stand-in for UniStorm Mobile (UniStormMobileWeatherSystem_C): the weather settings the scripts set, as data.
using UnityEngine;

public class UniStormMobileWeatherSystem_C : MonoBehaviour
{
    public int startTimeHour = 12, weatherForecaster;
    public float atmosphereThickness = 1;
}
