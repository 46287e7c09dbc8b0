// Stand-in for the ads / Play Games / rate-prompt plug-in: the Play Games sign-in, leaderboards and
// achievements. Nothing leaves the machine; it keeps the best score per leaderboard and the
// achievements, and prints them where the service would show them.
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnection : Singletone<GooglePlayConnection>
{
	GPConnectionState connectionState = GPConnectionState.STATE_DISCONNECTED;

	public static GPConnectionState state { get { return instance.connectionState; } }

	/// <summary>Signs the player in and sends "player_connected".</summary>
	public void connect() {
		connectionState = GPConnectionState.STATE_CONNECTED;
		Debug.Log("Play Games: player signed in");
		dispatch("player_connected", null);
	}
}

public class GooglePlayManager : Singletone<GooglePlayManager>
{
	public Dictionary<string, long> scores = new Dictionary<string, long>();
	/// <summary>Each achievement shown to the player: true once unlocked.</summary>
	public Dictionary<string, bool> achievements = new Dictionary<string, bool>();

	public void revealAchievement(string achievementId) {
		if (!achievements.ContainsKey(achievementId)) achievements[achievementId] = false;
	}

	public void reportAchievement(string achievementId) {
		achievements[achievementId] = true;
		Debug.Log("Play Games: achievement " + achievementId + " unlocked");
	}

	public void submitScore(string leaderboardId, long score) {
		long best;
		if (!scores.TryGetValue(leaderboardId, out best) || score > best) scores[leaderboardId] = score;
		Debug.Log("Play Games: " + score + " sent to " + leaderboardId);
	}

	public void showAchivmentsUI() {
		Debug.Log("Play Games achievements:");
		foreach (KeyValuePair<string, bool> a in achievements) Debug.Log("  " + a.Key + (a.Value ? ": unlocked" : ": locked"));
	}

	public void showLeaderBoardsUI() {
		Debug.Log("Play Games leaderboards:");
		foreach (KeyValuePair<string, long> s in scores) Debug.Log("  " + s.Key + ": " + s.Value);
	}
}
