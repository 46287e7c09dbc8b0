/*
 * Fills the attached label once, at Start, with the sum of the stored best scores of all three
 * levels, using either the easy keys or the extreme keys; a missing key counts as 0.
 */
using UnityEngine;

public class HighscoreShower : MonoBehaviour {
	public enum ScoreMode {EASY, EXTREME}
	public ScoreMode scoreMode;
	// Use this for initialization
	void Start () {
		if (scoreMode == ScoreMode.EASY)
		{
			GetComponent<UILabel>().text = "Easy: " + (
				PlayerPrefs.GetInt(ResultsPopulator.HIGHEST_SCORE_FOREST_EASY, 0)+
				PlayerPrefs.GetInt(ResultsPopulator.HIGHEST_SCORE_DESERT_EASY, 0)+
				PlayerPrefs.GetInt(ResultsPopulator.HIGHEST_SCORE_SNOW_EASY, 0));
		}
		else
		{
			GetComponent<UILabel>().text = "Extreme: " + (
				PlayerPrefs.GetInt(ResultsPopulator.HIGHEST_SCORE_FOREST_EXTREME, 0)+
				PlayerPrefs.GetInt(ResultsPopulator.HIGHEST_SCORE_DESERT_EXTREME, 0)+
				PlayerPrefs.GetInt(ResultsPopulator.HIGHEST_SCORE_SNOW_EXTREME, 0));
		}
	}
}
