/*
 * On click, activates toShow and then deactivates toHide.
 */
using UnityEngine;

public class ClickSwitcher : MonoBehaviour {
	
	public GameObject toShow;
	public GameObject toHide;

	void OnClick() {
		toShow.SetActive(true);
		toHide.SetActive(false);
	}
}
