/*
 * Calls AppManager.Instance.Initialize when this component starts in the scene.
 */
using UnityEngine;

public class AppManagerInitializer : MonoBehaviour {
	void Start () {
		AppManager.Instance.Initialize();
	}
}
