using UnityEngine;

/// <summary>
/// Click handler whose flags choose which steps run: the ads call, writing the mode and level into
/// ApplicationState, toggling two objects, and loading the race scene last so the state is already
/// set.
/// </summary>
public class LevelStarter : MonoBehaviour {
	public bool showAdsIfNeeded = false;
	public bool startLevel=false;
	public bool setMode = false;
	public ApplicationState.GameMode mode;
	public bool setLevel= false;
	public ApplicationState.Level level;
	
	public bool canExecute = true;
	public GameObject hideOnClick;
	public GameObject showOnClick;

	void OnClick() {
		if (!canExecute) return;

		if (showAdsIfNeeded)
		{
			AdsManager.showFullScreenBanners(true);
		}

		if (setMode)
		{
			ApplicationState.Instance.gameMode = mode;
		}

		if (setLevel)
		{
			ApplicationState.Instance.level = level;
		}

		if (hideOnClick != null)
		{
			hideOnClick.SetActive(false);
		}

		if (showOnClick != null)
		{
			showOnClick.SetActive(true);
		}

		if (startLevel)
		{
			Application.LoadLevel("race");
		}
	}
}
