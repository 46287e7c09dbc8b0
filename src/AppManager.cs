using UnityEngine;
using BelvaTo;

/// <summary>
/// Starts the ads and carries out the in-app purchases.
/// </summary>
public class AppManager : Singleton<AppManager> {
	public static readonly string KEY_HAS_NO_BANNERS = "HAS_NO_BANNERS";

	public static AppManager Instance {
		get { 
			return (AppManager) mInstance; 
		}
	}

	public void Initialize() {
		if (PlayerPrefs.GetInt(KEY_HAS_NO_BANNERS, 0) == 1) {
			AdsManager.disableBanners();
		} else {
			AdsManager.enableBanners();
		}
	}

	/// <summary>
	/// "remove_ads" turns banners off for good; a level unlock sets the key named by its product
	/// id, which DesertLevelSelectorUpdater reads as buyParameterName.
	/// </summary>
	public static void purchase(string productId) {
		if (!BillingStore.Purchase(productId)) {
			Debug.Log("Purchase " + productId + ": not bought");
			return;
		}
		Debug.Log("Purchase " + productId + ": bought");
		if (productId == "remove_ads") {
			PlayerPrefs.SetInt(KEY_HAS_NO_BANNERS, 1);
			AdsManager.disableBanners();
		} else {
			PlayerPrefs.SetInt(productId, 1);
		}
	}
}
