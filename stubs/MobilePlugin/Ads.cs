// Stand-in for the ads / Play Games / rate-prompt plug-in: the ad controller. No ads are fetched;
// it keeps which banners are up and whether an interstitial is loaded, and logs what it shows.
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public class GoogleMobileAdBanner
{
	public int id;

	public GoogleMobileAdBanner(int id) { this.id = id; }
}

public class AndroidAdMobController : Singletone<AndroidAdMobController>
{
	public List<int> banners = new List<int>();
	public bool interstitialLoaded;
	public int interstitialsShown;
	int lastId;

	public void Init(string adUnitId) { Debug.Log("Ads: started for " + adUnitId); }

	public GoogleMobileAdBanner CreateAdBanner(int x, int y, GADBannerSize size) {
		banners.Add(++lastId);
		Debug.Log("Ads: banner " + lastId + " shown");
		return new GoogleMobileAdBanner(lastId);
	}

	public void DestroyBanner(int id) {
		if (banners.Remove(id)) Debug.Log("Ads: banner " + id + " removed");
	}

	public void LoadInterstitialAd() { interstitialLoaded = true; }

	public void ShowInterstitialAd() {
		if (!interstitialLoaded) {
			Debug.Log("Ads: no interstitial loaded");
			return;
		}
		interstitialLoaded = false;
		interstitialsShown++;
		Debug.Log("Ads: interstitial shown");
	}
}
