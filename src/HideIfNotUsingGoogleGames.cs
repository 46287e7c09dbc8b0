/*
 * Deactivates its game object at start when USING_GOOGLE_GAMES is false.
 */
using UnityEngine;

public class HideIfNotUsingGoogleGames : MonoBehaviour {
	
	void Start () {
		if (!ApplicationState.USING_GOOGLE_GAMES) {
			gameObject.SetActive(false);
		}
	}

}
