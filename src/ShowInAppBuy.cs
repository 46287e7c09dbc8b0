/*
 * Hides itself when in-app purchases are off; a click requests the remove_ads purchase.
 */
using UnityEngine;

public class ShowInAppBuy : MonoBehaviour {
	
	void Start () {
		if (!ApplicationState.HAS_IN_APP) {
			gameObject.SetActive(false);
		}
	}
	
	void OnClick () {
		if (ApplicationState.HAS_IN_APP) {
			AppManager.purchase("remove_ads");
		}
	}
	
}
