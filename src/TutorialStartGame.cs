using UnityEngine;

/// <summary>
/// Closes the tutorial window and resumes time, optionally storing the key that suppresses the
/// tutorial later.
/// </summary>
public class TutorialStartGame : MonoBehaviour {
	public bool hideTutorialForever = false;
	public GameObject window;

	void OnClick() {
		if (hideTutorialForever)
		{
			PlayerPrefs.SetInt(TutorialShower.NO_TUTORIAL_KEY, 1);
		}

		Time.timeScale = 1;
		window.SetActive(false);
	}
}
