/*
 * On Awake, activates the level root matching ApplicationState.Instance.level; the other roots are
 * untouched and keep their scene state.
 */
using UnityEngine;

public class LevelActivator : MonoBehaviour {
	public GameObject greenfieldLevel;
	public GameObject desertLevel;
	public GameObject snowLevel;
	
	void Awake () {
		if (ApplicationState.Instance.level == ApplicationState.Level.GREENFIELD) {
			greenfieldLevel.SetActive(true);
		} else if (ApplicationState.Instance.level == ApplicationState.Level.DESERTSTORM) {
			desertLevel.SetActive(true);
		} else if (ApplicationState.Instance.level == ApplicationState.Level.SNOWONFIRE) {
			snowLevel.SetActive(true);
		}
	}
}
