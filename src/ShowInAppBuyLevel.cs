/*
 * A click on this object requests the level_unlock_desert purchase through AppManager.
 */
using UnityEngine;

public class ShowInAppBuyLevel : MonoBehaviour {
	void OnClick () {
		AppManager.purchase("level_unlock_desert");
	}
}
