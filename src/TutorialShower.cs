using UnityEngine;

/// <summary>
/// At Start, hides the tutorial if it was dismissed forever; otherwise it freezes time until the
/// tutorial is closed.
/// </summary>
public class TutorialShower : MonoBehaviour {
	public static readonly string NO_TUTORIAL_KEY = "NO_TUTORIAL_KEY";
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt(NO_TUTORIAL_KEY, 0) == 1)
		{
			gameObject.SetActive(false);
		}
		else
		{
			Time.timeScale = 0;
		}
	}
}
