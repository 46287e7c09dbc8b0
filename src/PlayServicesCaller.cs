using UnityEngine;

public class PlayServicesCaller : MonoBehaviour {

	public ResultsPopulator populator;

	/// <summary>
	/// Button hook that resends the current results to Play Games and signs the player in.
	/// </summary>
	void OnClick() {
		populator.RepostToGoogle();
		Singletone<GooglePlayConnection>.instance.connect();
	}
}
