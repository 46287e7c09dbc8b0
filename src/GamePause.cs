using UnityEngine;

public class GamePause : MonoBehaviour {

	public UILabel label;
	public GameObject[] showOnPauseList;
	public GameObject activeBlocker;
	public void OnClick() {
		// An active blocker such as a popup stops pause from toggling.
		if (activeBlocker != null && activeBlocker.activeSelf)
		{
			//there is no need to check isActiveAndEnabled here, because
			//the pause is accessed via menu component that is disabled via activeBlocker
			return;
		}
		// The pause state is read from timeScale, so anything else that zeroes time counts as
		// paused here.
		bool pause= Time.timeScale == 0;
		if (pause)
		{
			Time.timeScale = 1;
			// The label shows the action the next click will take.
			label.text = "II";
			pause = false;
			if (showOnPauseList!=null)
			{
				foreach(GameObject go in showOnPauseList)
				{
					go.SetActive(false);
				}
			}
		}
		else
		{
			Time.timeScale = 0;
			label.text = "Go";
			pause = true;
			if (showOnPauseList!=null)
			{
				foreach(GameObject go in showOnPauseList)
				{
					go.SetActive(true);
				}
			}
		}
	}
}
