using UnityEngine;

using UnionAssets.FLE;

namespace MyAdmobAds
{
	public class AdsAdmobUniversal : MonoBehaviour {
		/// <summary>
		/// holds the id from the last RequestBanner, and show and hide act only on that banner.
		/// </summary>
		private int bannerId1;
		// set when an interstitial has loaded, cleared when ShpwInter shows it.
		private bool interLoaded;
		void Start () {
		
		}

		public void myInitializeActions(){
		
			InitializeActions();
		}

		/// <summary>
		/// handlers are added on every call; after a load only the close handler stays until the ad
		/// closes, and a failed load removes all three.
		/// </summary>
		public void InitializeActions() {
			//Inittialise and setup all event listeners   
			UM_AdManager.Init();
			UM_AdManager.ResetActions();
			UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
			UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;
			UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;
			

			// volume goes back to full here and on close or failure because ShpwInter mutes it
			// while an ad shows.
			AudioListener.volume = 1;
			Debug.Log("finish1");
		}
		
		
		
		//-------------------------------------
		
		public void HandleOnInterstitialClosed() {
			AudioListener.volume = 1;
			print("Interstitial Ad was closed");
			
			//No need to listen for those event any more.
			UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;
		}
		
		public void HandleOnInterstitialLoadFail() {
			print("Interstitial is failed to load");
			
			AudioListener.volume = 1;
			
			//No need to listen for those event any more.
			UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
			UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
			UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;
		}
		
		public void HandleOnInterstitialLoaded() {
			print("Interstitial ad content ready");
			interLoaded = true;
			
			//No need to listen for those event any more.
			UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
			UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
		}



		public void StartInter(){
			InitializeActions ();
			UM_AdManager.StartInterstitialAd ();

		}
		public void LoadInter(){
			InitializeActions ();
			UM_AdManager.LoadInterstitialAd ();
			
		}
		public void ShpwInter(){
			UM_AdManager.ShowInterstitialAd ();
			
			// muted only while a loaded ad plays; HandleOnInterstitialClosed sets it back to 1.
			if (interLoaded)
				AudioListener.volume = 0;
			interLoaded = false;
		}
		public void RequestBanner(){
			this.bannerId1  = UM_AdManager.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.BANNER);
			Debug.Log("finish2");
		}
		public void showBanner(){
			
			// a banner that has not loaded yet is not shown and no retry follows.
			if(UM_AdManager.IsBannerLoaded(bannerId1)) {
				UM_AdManager.ShowBanner(bannerId1);
			} 
			
		}
		public void hideBanner(){
			UM_AdManager.HideBanner(bannerId1);
			Debug.Log("finish3");
		}

	}
}
