/*
 * Chooses a weather preset when the object wakes and applies it to the weather component on the
 * same object. The preset number comes from the saved "weather" preference, except in the "Online"
 * scene when the Photon view is not owned locally; then the networked manager's number is used
 * instead.
 */
using UnityEngine;

public class UnistormScript : MonoBehaviour {
	public UniStormMobileWeatherSystem_C CloudSeysem;
	public GameObject Netx;
    public UnistormScript()
    {
    }
    
    void Awake () {
        // Must be set before SetCloud runs, since SetCloud writes straight to this component.
        CloudSeysem = this.gameObject.GetComponent<UniStormMobileWeatherSystem_C>();
        if (Application.loadedLevelName != "Online")
        {
            SetCloud(PlayerPrefs.GetInt("weather"));
        }
        else if (Netx.GetComponent<PhotonView>().isMine)
        {
            SetCloud(PlayerPrefs.GetInt("weather"));
        }
        else
        {
            SetCloud(Netx.GetComponent<NetWearkManegar>().WeatherNumber);
        }
    }
	public string GetWeather(){
		int cloude = PlayerPrefs.GetInt ("weather");
		
		// Any value other than 1 to 3 falls through to the last label, including 0 when no
		// preference has been saved.
		if (cloude == 1) {
			return "ليل ماطر";
		}
		
		if (cloude == 2) {
			return "ليل";
		}
		
		if (cloude == 3) {
			return "نهار ماطر";
		}
		return "نهار";
	}
	public void SetCloud(int cloude){
		
		// Numbers outside 1 to 4 match no branch, so the component keeps its existing settings.
		if (cloude == 1) {
			CloudSeysem.startTimeHour = 23;
			CloudSeysem.atmosphereThickness = 0.3f;
			CloudSeysem.weatherForecaster = 3;
		}
		
		if (cloude == 2) {
			CloudSeysem.startTimeHour = 23;
			CloudSeysem.atmosphereThickness = 0.3f;
			CloudSeysem.weatherForecaster = 6;
		}
		
		if (cloude == 3) {
			CloudSeysem.startTimeHour = 10;
			CloudSeysem.atmosphereThickness = 1.2f;
			CloudSeysem.weatherForecaster = 3;
		}
		
		if (cloude == 4) {
			CloudSeysem.startTimeHour = 14;
			CloudSeysem.atmosphereThickness = 0.67f;
			CloudSeysem.weatherForecaster = 8;
		}
		
	}


}
