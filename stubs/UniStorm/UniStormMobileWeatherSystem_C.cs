// Stand-in for UniStorm Mobile (UniStormMobileWeatherSystem_C): weather settings and a running clock.
using UnityEngine;

public class UniStormMobileWeatherSystem_C : MonoBehaviour
{
    public int startTimeHour = 12, weatherForecaster;
    public float atmosphereThickness = 1, dayLengthMinutes = 24, Hour;

    void Start()
    {
        Hour = startTimeHour;
    }

    void Update()
    {
        Hour = (Hour + Time.deltaTime * 24 / (dayLengthMinutes * 60)) % 24;
    }
}
