/*
 * Each frame sums the three extreme high scores. The buy button is hidden while unbought and below
 * canBuyScoreValue; once bought or at scoreValue, the level button is enabled and relabeled, and
 * the script disables itself.
 */
using UnityEngine;

public class DesertLevelSelectorUpdater : MonoBehaviour {
	
	public GameObject unlockButton;
	public GameObject levelSelectButton;
	public GameObject levelSelectLabelButton;
	public GameObject levelSelectSubLabelButton;
	public string buyParameterName;
	public int scoreValue;
	public int canBuyScoreValue;
	public string boughtLevelName;
	
	void Start () {
		if (!ApplicationState.HAS_IN_APP) {
			unlockButton.SetActive(false);
		}
	}
	
	void Update () {
		int maxScore = PlayerPrefs.GetInt (ResultsPopulator.HIGHEST_SCORE_FOREST_EXTREME, 0)
							 + PlayerPrefs.GetInt (ResultsPopulator.HIGHEST_SCORE_DESERT_EXTREME, 0)
							 + PlayerPrefs.GetInt (ResultsPopulator.HIGHEST_SCORE_SNOW_EXTREME, 0);
		
		// This script only ever hides the buy button, so it stays hidden even after the sum later
		// passes canBuyScoreValue.
		if (PlayerPrefs.GetInt(buyParameterName, 0) == 0 && maxScore < canBuyScoreValue) {
			unlockButton.SetActive(false);
		}
		
		if (PlayerPrefs.GetInt(buyParameterName, 0) != 0 || maxScore >= scoreValue) {
			unlockButton.SetActive(false);
			levelSelectButton.GetComponent<LevelStarter>().canExecute = true;
			levelSelectLabelButton.GetComponent<UILabel>().text = boughtLevelName;
			levelSelectLabelButton.GetComponent<UILabel>().bottomAnchor.absolute=4;
			levelSelectSubLabelButton.SetActive(false);
			this.enabled = false;
		}
	}
}
