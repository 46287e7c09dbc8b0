using UnityEngine;

/// <summary>
/// Calls the ads manager with false, then reloads the current scene.
/// </summary>
public class LevelRestarter : MonoBehaviour {
	void OnClick() {
		AdsManager.showFullScreenBanners (false);
		Application.LoadLevel(Application.loadedLevel);
	}
}
