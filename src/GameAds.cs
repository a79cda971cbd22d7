/*
 * Routes ad calls to one AdsAdmobUniversal; Start registers listeners and preloads an interstitial
 * for showINTERS, both skipped when the disableAds pref equals 10.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using MyAdmobAds;

	public class GameAds : MonoBehaviour {
	public  bool ShowBannerOnStart;
	public GameObject ShowOffer;
		AdsAdmobUniversal admobx= new AdsAdmobUniversal();
public void Start(){
			if(PlayerPrefs.GetInt("disableAds")!=10)
			{
			   admobx.InitializeActions();
			   admobx.LoadInter();
			if (ShowBannerOnStart==true) {
				admobx.RequestBanner();
				admobx.showBanner();
			}
			}

				// Checked even when ads are disabled, so this scene always calls hideBanner.
				if(SceneManager.GetActiveScene().name == "1_gameUi"){
					admobx.hideBanner();
			}




		}
		public void showINTERS(){
			if(PlayerPrefs.GetInt("disableAds")!=10)
			{
			admobx.ShpwInter();
			}
		}
			public void ShowBanner(){
				admobx.showBanner();
			}
		public void HideBanner(){
			admobx.hideBanner();
		}
		}
