using UnityEngine;

/// <summary>
/// Resets timeScale to 1 before loading main, since a pause would otherwise persist.
/// </summary>
public class MenuStarter : MonoBehaviour {

	void OnClick() {
		AdsManager.showFullScreenBanners(true);

		Time.timeScale = 1;
		Application.LoadLevel("main");
	}
}
