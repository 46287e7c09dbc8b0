using UnityEngine;

public class PlayServicesCaller : MonoBehaviour {

	public ResultsPopulator populator;

	/// <summary>
	/// Button hook that resends the current results to Play Games.
	/// </summary>
	void OnClick() {
		populator.RepostToGoogle();
	}
}
