// Stand-in for Ultimate Mobile ads (UM_AdManager: interstitial and banners are kept and reported, never shown for real)
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { BANNER }

public static class UM_AdManager
{
    public static event Action OnInterstitialLoaded, OnInterstitialLoadFail, OnInterstitialClosed;
    public static bool InterstitialLoaded;
    public static readonly List<bool> BannersShown = new List<bool>(); // banner id - 1 -> shown

    static void Report(string what) => Debug.Log("Ads: " + what);

    public static void Init() => Report("initialised");

    public static void ResetActions() => OnInterstitialLoaded = OnInterstitialLoadFail = OnInterstitialClosed = null;

    /// <summary>
    /// The load here completes at once and never fails, so OnInterstitialLoadFail is never raised.
    /// A real ad load runs over the network and finishes later.
    /// </summary>
    public static void LoadInterstitialAd()
    {
        InterstitialLoaded = true;
        Report("interstitial loaded");
        OnInterstitialLoaded?.Invoke();
    }

    // The interstitial is closed by its viewer on the next frame.
    public static void ShowInterstitialAd()
    {
        Report(InterstitialLoaded ? "interstitial shown" : "no interstitial loaded");
        // Nothing is drawn, and the viewer closes the ad one frame later. A real interstitial
        // stays up until the player dismisses it.
        if (InterstitialLoaded) new GameObject("UM_Interstitial").AddComponent<Viewer>();
        InterstitialLoaded = false;
    }

    public static void StartInterstitialAd()
    {
        LoadInterstitialAd();
        ShowInterstitialAd();
    }

    public static int CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        BannersShown.Add(false);
        Report("banner " + BannersShown.Count + " created (" + size + ", " + anchor + ")");
        return BannersShown.Count;
    }

    public static bool IsBannerLoaded(int id) => id > 0 && id <= BannersShown.Count;

    public static void ShowBanner(int id) => SetBanner(id, true);

    public static void HideBanner(int id) => SetBanner(id, false);

    static void SetBanner(int id, bool shown)
    {
        if (IsBannerLoaded(id)) BannersShown[id - 1] = shown;
        Report(IsBannerLoaded(id) ? "banner " + id + (shown ? " shown" : " hidden") : "no banner " + id);
    }

    class Viewer : MonoBehaviour
    {
        void Update()
        {
            Destroy(gameObject);
            Report("interstitial closed");
            OnInterstitialClosed?.Invoke();
        }
    }
}

public static class UM_ShareUtility
{
    public static void ShareMedia(string caption, string message, Texture2D texture = null)
    {
        Debug.Log("Share: \"" + caption + "\" \"" + message + "\"" + (texture != null ? ", image " + texture.width + "x" + texture.height : ""));
    }
}
