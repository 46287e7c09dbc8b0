using UnityEngine;

/// <summary>
/// Click handler that asks the GooglePlayManager instance to show its leaderboards UI.
/// </summary>
public class OpenLeaderboard : MonoBehaviour {

	void OnClick() {
		Singletone<GooglePlayManager>.instance.showLeaderBoardsUI();
	}
}
