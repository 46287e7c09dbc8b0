using UnityEngine;

public class BackButtonController : MonoBehaviour {
	public bool quitOnBack = false;
	public bool quitToMainOnBack = false;
	public GamePause pause;
	public bool pauseWhenNotPaused=true;
	// Update is called once per frame
	void Update () {
		// Escape is the Android back button.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (pauseWhenNotPaused)
			{
				// It only pauses; when already paused, back does nothing here.
				if (Time.timeScale != 0)
				{
					pause.OnClick();
				}
			}
			else
			{
				//quits the game, works only on android
				if (quitOnBack)
				{
					Application.Quit();
				}
				if (quitToMainOnBack)
				{
					AdsManager.showFullScreenBanners(true);
					
					// Time must be reset before loading, since timeScale lasts across scenes.
					Time.timeScale = 1;
					Application.LoadLevel("main");
				}
			}
			return;
		}
	}
}
