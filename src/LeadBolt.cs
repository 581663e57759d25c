/*
 * Wraps a LeadBolt Android ad object and keeps static flags on whether an interstitial is cached
 * or loaded. Static methods cache or show interstitials, banners and the app wall. The public
 * string handlers update those flags, hide the loading bar and tell the GamePlayMenu on the main
 * camera that an ad opened or closed. An app ad needs CacheAppAd, then OnLeadBoltAdCached, then
 * ShowAppAd.
 */
using UnityEngine;

public class LeadBolt : MonoBehaviour {

    /// <summary>
    /// Set only in Start on Android, so the banner methods and HideAd do nothing elsewhere or
    /// before Start.
    /// </summary>
    public static AndroidJavaObject leadBoltAd = null;
    public static bool isAdCached = false, isAdLoaded = false;

    void Start() {
        if(Application.platform == RuntimePlatform.Android) {
            // The wrapper is built with the activity, so the activity must exist first.
            if(AndroidInterface.Activity == null) {
                AndroidInterface.InitActivity();
            }

            leadBoltAd = new AndroidJavaObject("com.unity.wrapper.LeadBoltUnity", AndroidInterface.Activity);
            CacheBannerAd();
        }
    }

    /// <summary>
    /// Closed, failed and finished all clear both flags and report a closed interstitial, so the
    /// menu resumes however the ad ends; only loaded reports it opened, and finished leaves the
    /// loading bar as it is.
    /// </summary>
    public void OnLeadBoltAdClosed(string msg) {
        isAdCached = false;
        isAdLoaded = false;
        AndroidInterface.SetLoadingBar(false);
        // The menu is looked up on the main camera each time and skipped when that camera has
        // none.
        GamePlayMenu gamePlayMenu = Camera.main.GetComponent<GamePlayMenu>();
        
        if(gamePlayMenu != null) {
            gamePlayMenu.OnInterstitialClosed();
        }
    }
    
    public void OnLeadBoltAdCached(string msg) {
        // ShowAppAd checks this flag, so an app ad is only requested for display after this
        // callback.
        isAdCached = true;
    }

    public void OnLeadBoltAdFailed(string msg) {
        isAdCached = false;
        isAdLoaded = false;

        AndroidInterface.SetLoadingBar(false);
        GamePlayMenu gamePlayMenu = Camera.main.GetComponent<GamePlayMenu>();
        
        if(gamePlayMenu != null) {
            gamePlayMenu.OnInterstitialClosed();
        }
    }
    
    public void OnLeadBoltAdLoaded(string msg) {
        isAdLoaded = true;
        AndroidInterface.SetLoadingBar(false);
        GamePlayMenu gamePlayMenu = Camera.main.GetComponent<GamePlayMenu>();
        
        if(gamePlayMenu != null) {
            gamePlayMenu.OnInterstitialOpened();
        }
    }
    
    public void OnLeadBoltAdFinished(string msg) {
        isAdCached = false;
        isAdLoaded = false;

        GamePlayMenu gamePlayMenu = Camera.main.GetComponent<GamePlayMenu>();
        
        if(gamePlayMenu != null) {
            gamePlayMenu.OnInterstitialClosed();
        }
    }

    public static void CacheAppAd() {
        if(!isAdCached && AndroidInterface.IsNetworkAvailable(false)) {
            // Skips while an ad is already cached, so repeated calls send one request; ShowAppAd
            // makes the same call with true.
            leadBoltAd.Call("loadAd", "LEADBOLT_APP_AD_ID", false);    
        }
    }

    public static void ShowAppAd() {
        if(isAdCached && AndroidInterface.IsNetworkAvailable(false)) {
            leadBoltAd.Call("loadAd", "LEADBOLT_APP_AD_ID", true);    
        }
    }

    public static void ShowAppWall() {
        if(AndroidInterface.IsNetworkAvailable(true)) {
            // The loading bar shown here is turned off by the closed, failed or loaded handler.
            AndroidInterface.SetLoadingBar(true);
            leadBoltAd.Call("loadAppWallAd", "LEADBOLT_APP_WALL_ID");    
        }
    }

    public static void ShowBannerAd() {
        if(leadBoltAd != null && AndroidInterface.IsNetworkAvailable(false)) {
            // ldpi and mdpi screens get no banner, and xxhdpi reuses the xhdpi banner ID.
            switch(DisplayMetricsUtil.GetResolutionType()) {
            case DisplayMetricsUtil.ResolutionType.ldpi:
                break;
            case DisplayMetricsUtil.ResolutionType.mdpi:
                break;
            case DisplayMetricsUtil.ResolutionType.hdpi:
                leadBoltAd.Call("loadAd1", "LEADBOLT_BANNER_HDPI_ID", true);
                break;
            case DisplayMetricsUtil.ResolutionType.xhdpi:
                leadBoltAd.Call("loadAd1", "LEADBOLT_BANNER_XHDPI_ID", true);
                break;
            case DisplayMetricsUtil.ResolutionType.xxhdpi:
                leadBoltAd.Call("loadAd1", "LEADBOLT_BANNER_XHDPI_ID", true);
                break;
            }
        }
    }

    public static void CacheBannerAd() {
        if(leadBoltAd != null && AndroidInterface.IsNetworkAvailable(false)) {
            // Same device split as ShowBannerAd, but passes false instead of true.
            switch(DisplayMetricsUtil.GetResolutionType()) {
            case DisplayMetricsUtil.ResolutionType.ldpi:
                break;
            case DisplayMetricsUtil.ResolutionType.mdpi:
                break;
            case DisplayMetricsUtil.ResolutionType.hdpi:
                leadBoltAd.Call("loadAd1", "LEADBOLT_BANNER_HDPI_ID", false);
                break;
            case DisplayMetricsUtil.ResolutionType.xhdpi:
                leadBoltAd.Call("loadAd1", "LEADBOLT_BANNER_XHDPI_ID", false);
                break;
            case DisplayMetricsUtil.ResolutionType.xxhdpi:
                leadBoltAd.Call("loadAd1", "LEADBOLT_BANNER_XHDPI_ID", false);
                break;
            }
        }
    }

    public static void DestroyBannerAd() {
        if(leadBoltAd != null && AndroidInterface.IsNetworkAvailable(false)) {
            leadBoltAd.Call("destroyAd1");    
        }
    }

    public static void HideAd() {
        // Clears both flags, destroys the interstitial and the app wall, and reports a closed
        // interstitial to the menu even if none was showing.
        if(leadBoltAd != null) {
            isAdCached = false;
            isAdLoaded = false;
            leadBoltAd.Call("destroyAd");
            leadBoltAd.Call("destroyAppWallAd");
            GamePlayMenu gamePlayMenu = Camera.main.GetComponent<GamePlayMenu>();
        
            if(gamePlayMenu != null) {
                gamePlayMenu.OnInterstitialClosed();
            }
        }
    }
    
}
