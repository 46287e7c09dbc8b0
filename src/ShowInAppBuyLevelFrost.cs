/*
 * A click on this object requests the level_unlock_frost purchase through AppManager.
 */
using UnityEngine;

public class ShowInAppBuyLevelFrost : MonoBehaviour {
	void OnClick () {
		AppManager.purchase("level_unlock_frost");
	}
}
