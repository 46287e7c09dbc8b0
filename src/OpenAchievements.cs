using UnityEngine;

/// <summary>
/// Click handler that asks the GooglePlayManager instance to show its achievements UI.
/// </summary>
public class OpenAchievements : MonoBehaviour {

	void OnClick() {
		Singletone<GooglePlayManager>.instance.showAchivmentsUI();
	}
}
