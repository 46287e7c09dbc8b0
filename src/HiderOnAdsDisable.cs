/*
 * Deactivates its object once the no-banners preference reads 1, checked every physics step.
 */
using UnityEngine;

public class HiderOnAdsDisable : MonoBehaviour {
	void FixedUpdate () {
		if (PlayerPrefs.GetInt(AppManager.KEY_HAS_NO_BANNERS, 0) == 1)
		{
			gameObject.SetActive(false);
		}
	}
}
