/*
 * Static ad control: enableBanners initializes the AdMob controller once, creates a smart banner
 * and preloads an interstitial. disableBanners destroys the banner, and showFullScreenBanners
 * shows the loaded interstitial on a call-count throttle, then loads the next one.
 */
using UnityEngine;

public class AdsManager {
	
	public static readonly string ANDROID_AD_ID = "ca-app-pub-0000000000000000/0000000000";
	private static GoogleMobileAdBanner banner;
	public static bool showBanners = true;
	public static readonly int SHOW_EVERY_FULL = 15;
	public static int fullScreenSkip = 0;

	public static void enableBanners() {
	    showBanners = true;
	    if (banner == null) {
        	AndroidAdMobController.instance.Init(ANDROID_AD_ID);       
        	banner = AndroidAdMobController.instance.CreateAdBanner(0, 0, GADBannerSize.SMART_BANNER);       	
        	
        	Debug.Log("Banners: enabling");
        	
        	AndroidAdMobController.instance.LoadInterstitialAd();
        }
	}
	
	public static void disableBanners() {
	    showBanners = false;
	    if (banner != null) {
	    	AndroidAdMobController.instance.DestroyBanner(banner.id);
	    	banner = null;
	    	Debug.Log("Banners: disabling");
	    }
	}
		
	public static void showFullScreenBanners(bool force) {
	    // The counter goes up on every call. With SHOW_EVERY_FULL at 15, the 16th call shows,
	    // resets to 0, and the trailing increment leaves 1. While showBanners is false nothing
	    // resets it.
	    if (force || fullScreenSkip >= SHOW_EVERY_FULL) {
	    	if (showBanners) {
		    	Debug.Log("showFullScreenBanners: showing");
				AndroidAdMobController.instance.ShowInterstitialAd();
				AndroidAdMobController.instance.LoadInterstitialAd();
		    	fullScreenSkip = 0;
		    }
	    }
	    fullScreenSkip++;
	}
	
}
