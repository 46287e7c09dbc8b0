/*
 * Builds the end-of-run results screen each time its object is enabled. It reads the run's points
 * from the PointsCalculator, records a per-level best in PlayerPrefs for the current mode and
 * picks a prize texture. When a Play Games player is connected or connecting, it also submits
 * leaderboard scores and achievements. HARDCORE mode uses the extreme keys, extreme leaderboards
 * and lower thresholds; any other mode uses the easy set. RepostToGoogle resends the same data on
 * demand and listens for a later connection so it can hide the login button.
 */
using UnityEngine;

public class ResultsPopulator : MonoBehaviour {
	public PointsCalculator calculator;
	public UILabel label;
	public UILabel scoreHighestLabel;
	public UITexture texture;
	public Texture prize_none;
	public Texture prize_bronze;
	public Texture prize_gold;
	public Texture prize_silver;

	public string rateText;
	public string rateUrl;
	/// <summary>
	/// Static, so it survives scene reloads and limits the rate pop-up to one showing while the app
	/// keeps running.
	/// </summary>
	private static bool showedThisTime = false;

	public GameObject loginToPlayButton;

	/// <summary>
	/// PlayerPrefs keys for per-level bests, also summed by HighscoreShower; changing a value
	/// orphans saved scores.
	/// </summary>
	public static readonly string HIGHEST_SCORE_FOREST_EXTREME = "HIGHEST_SCORE";
	public static readonly string HIGHEST_SCORE_FOREST_EASY = "HIGHEST_SCORE_EASY";
	public static readonly string HIGHEST_SCORE_DESERT_EXTREME = "HIGHEST_SCORE_DESERT";
	public static readonly string HIGHEST_SCORE_DESERT_EASY = "HIGHEST_SCORE_EASY_DESERT";
	public static readonly string HIGHEST_SCORE_SNOW_EXTREME = "HIGHEST_SCORE_SNOW";
	public static readonly string HIGHEST_SCORE_SNOW_EASY = "HIGHEST_SCORE_EASY_SNOW";

	void OnEnable() {
		int points = calculator.points;
		label.text = "" + calculator.points;
		
		// The login button appears only when Play Games is enabled and no player is connected or
		// connecting.
		if (ApplicationState.USING_GOOGLE_GAMES && !hasGooglePlayer())
		{
			loginToPlayButton.SetActive(true);
		}
		else
		{
			loginToPlayButton.SetActive(false);
		}

		if (ApplicationState.Instance.gameMode == ApplicationState.GameMode.HARDCORE)
		{
			UpdateExtreme(points);
		}
		else
		{
			UpdateEasy(points);
		}
	}

	public void RepostToGoogle()
	{
		if (!ApplicationState.USING_GOOGLE_GAMES) return;

		int points = calculator.points;
		// Unlike OnEnable, this submits whatever the connection state and does not compare against
		// the stored best.
		UpdatePlayServicesCommon(points);
		if (ApplicationState.Instance.gameMode == ApplicationState.GameMode.HARDCORE)
		{
			UpdatePlayServices(points);
		}
		else
		{
			UpdatePlayServicesEasy(points);
		}

		// This listener hides the login button once a connection follows the sign-in request.
		Singletone<GooglePlayConnection>.instance.addEventListener("player_connected", new DataEventHandlerFunction(OnPlayerConnected));
	}

	/// <summary>
	/// Unregisters itself on the first connection, so it runs once per registration.
	/// </summary>
	void OnPlayerConnected(CEvent e)
	{
		((GooglePlayConnection) e.dispatcher).removeEventListener("player_connected", OnPlayerConnected);
		loginToPlayButton.SetActive(false);
	}

	/// <summary>
	/// Any answer other than REMIND stores RATE_POPUP as 1, which blocks later pop-ups; REMIND
	/// leaves it at 0 so the prompt can return in a later session.
	/// </summary>
	void OnRatePopUpClose(CEvent e) {
		((AndroidRateUsPopUp) e.dispatcher).removeEventListener("complete", OnRatePopUpClose);
		string eventLabel = e.data.ToString();
		if (eventLabel!="REMIND")
		{
			PlayerPrefs.SetInt("RATE_POPUP", 1);
		}
	}

	private void UpdateEasy(int points)
	{
		string highestName = string.Empty;
		if (ApplicationState.Instance.level == ApplicationState.Level.GREENFIELD)
		{
			highestName = HIGHEST_SCORE_FOREST_EASY;
		}
		else if (ApplicationState.Instance.level == ApplicationState.Level.DESERTSTORM)
		{
			highestName = HIGHEST_SCORE_DESERT_EASY;
		}
		else if (ApplicationState.Instance.level == ApplicationState.Level.SNOWONFIRE)
		{
			highestName = HIGHEST_SCORE_SNOW_EASY;
		}
		
		int highest = PlayerPrefs.GetInt(highestName,0);
		// Only a strictly higher score is saved. With a stored 40 and 55 points, 55 is saved,
		// shown and submitted if a player is present; with 40 against 40, the label just shows 40.
		if (points > highest)
		{
			PlayerPrefs.SetInt(highestName,points);
			scoreHighestLabel.text = "" + points;
			if (hasGooglePlayer())
			{
				UpdatePlayServicesEasy(points);
			}
		}
		else
		{
			scoreHighestLabel.text = "" + highest;
		}
		
		// The prize reflects this run only, not the stored best.
		UpdatePrizeEasy(points);
		
		if (hasGooglePlayer())
		{
			UpdatePlayServicesCommon(points);
		}
		// Needs the feature flag, no showing yet this session, no stored RATE_POPUP answer, and at
		// least 50 points in easy mode (20 in extreme).
		if (ApplicationState.SHOW_RATE_POPUP && !showedThisTime)
		{
			if (PlayerPrefs.GetInt("RATE_POPUP", 0)==0 && 
			    points >= 50)
			{
				AndroidRateUsPopUp rateUS=  AndroidRateUsPopUp.Create("Rate Us", rateText, rateUrl);
				rateUS.addEventListener("complete", new DataEventHandlerFunction(OnRatePopUpClose));
				showedThisTime = true;
			}
		}
	}

	private void UpdateExtreme(int points)
	{
		string highestName = string.Empty;
		if (ApplicationState.Instance.level == ApplicationState.Level.GREENFIELD)
		{
			highestName = HIGHEST_SCORE_FOREST_EXTREME;
		}
		else if (ApplicationState.Instance.level == ApplicationState.Level.DESERTSTORM)
		{
			highestName = HIGHEST_SCORE_DESERT_EXTREME;
		}
		else if (ApplicationState.Instance.level == ApplicationState.Level.SNOWONFIRE)
		{
			highestName = HIGHEST_SCORE_SNOW_EXTREME;
		}
		
		int highest = PlayerPrefs.GetInt(highestName,0);
		if (points > highest)
		{
			PlayerPrefs.SetInt(highestName,points);
			scoreHighestLabel.text = "" + points;
			if (hasGooglePlayer())
			{
				UpdatePlayServices(points);
			}
		}
		else
		{
			scoreHighestLabel.text = "" + highest;
		}
		
		UpdatePrize(points);

		if (hasGooglePlayer())
		{
			UpdatePlayServicesCommon(points);
		}
		if (ApplicationState.SHOW_RATE_POPUP && !showedThisTime)
		{
			if (PlayerPrefs.GetInt("RATE_POPUP", 0)==0 && 
			    points >= 20)
			{
				AndroidRateUsPopUp rateUS=  AndroidRateUsPopUp.Create("Rate Us", rateText, rateUrl);
				rateUS.addEventListener("complete", new DataEventHandlerFunction(OnRatePopUpClose));
				showedThisTime = true;
			}
		}
	}
	
	/// <summary>
	/// Tiers are checked in ascending order so the highest one reached wins: 100 points gives
	/// silver, past 45 and 90 but short of 150.
	/// </summary>
	private void UpdatePrizeEasy(int points)
	{
		texture.mainTexture = prize_none;
		if (points > 0)
		{
			if (points >= 45)
			{
				texture.mainTexture = prize_bronze;
			}
			if (points >= 90)
			{
				texture.mainTexture = prize_silver;
			}
			if (points >= 150)
			{
				texture.mainTexture = prize_gold;
			}
		}
	}

	/// <summary>
	/// Extreme tiers are 30 bronze, 60 silver and 100 gold; 75 ends on silver, and 0 or less stays
	/// at prize_none.
	/// </summary>
	private void UpdatePrize(int points)
	{
		texture.mainTexture = prize_none;
		if (points > 0)
		{
			if (points >= 30)
			{
				texture.mainTexture = prize_bronze;
			}
			if (points >= 60)
			{
				texture.mainTexture = prize_silver;
			}
			if (points >= 100)
			{
				texture.mainTexture = prize_gold;
			}
		}
	}

	private bool hasGooglePlayer()
	{
		// Treats a connecting player as present, so submissions also run while the connection is
		// still in progress.
		return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED || GooglePlayConnection.state == GPConnectionState.STATE_CONNECTING;
	}

	private void UpdatePlayServicesCommon(int points)
	{
		if (ApplicationState.USING_GOOGLE_GAMES)
		{
			// The BAD_START flag in PlayerPrefs limits the zero-point achievement to one report
			// until the flag is cleared.
			if (PlayerPrefs.GetInt("BAD_START",0) == 0 && 
			    points == 0)
			{
				Singletone<GooglePlayManager>.instance.revealAchievement("achievement_bad_start");
				Singletone<GooglePlayManager>.instance.reportAchievement("achievement_bad_start");
				PlayerPrefs.SetInt("BAD_START",1);
			}
		}
	}

	private void UpdatePlayServicesEasy(int points)
	{
		if (ApplicationState.USING_GOOGLE_GAMES)
		{
			if (ApplicationState.Instance.level == ApplicationState.Level.GREENFIELD)
			{
				Singletone<GooglePlayManager>.instance.submitScore("leaderboard_forest_highest_score_easy",points);
			}
			else if (ApplicationState.Instance.level == ApplicationState.Level.DESERTSTORM)
			{
				Singletone<GooglePlayManager>.instance.submitScore("leaderboard_desert_highest_score_easy",points);
			}
			else if (ApplicationState.Instance.level == ApplicationState.Level.SNOWONFIRE)
			{
				Singletone<GooglePlayManager>.instance.submitScore("leaderboard_snow_highest_score_easy",points);
			}
			
			// Each threshold reached reports its achievement, so 600 points reports both; they are
			// reported again on every call that qualifies.
			if (points > 0)
			{
				if (points >= 100)
				{
					Singletone<GooglePlayManager>.instance.reportAchievement("achievement_practice_makes_perfect");
				}
				if (points >= 500)
				{
					Singletone<GooglePlayManager>.instance.reportAchievement("achievement_the_pilot");
				}
			}
		}
	}

	private void UpdatePlayServices(int points)
	{
		if (ApplicationState.USING_GOOGLE_GAMES)
		{
			if (ApplicationState.Instance.level == ApplicationState.Level.GREENFIELD)
			{
				Singletone<GooglePlayManager>.instance.submitScore("leaderboard_forest_highest_score_extreme",points);
			}
			else if (ApplicationState.Instance.level == ApplicationState.Level.DESERTSTORM)
			{
				Singletone<GooglePlayManager>.instance.submitScore("leaderboard_desert_highest_score_extreme",points);
			}
			else if (ApplicationState.Instance.level == ApplicationState.Level.SNOWONFIRE)
			{
				Singletone<GooglePlayManager>.instance.submitScore("leaderboard_snow_highest_score_extreme",points);
			}
			
			// The extreme thresholds 10, 50, 100 and 300 stack: 120 points reports the first
			// three.
			if (points > 0)
			{
				if (points >= 10)
				{
					Singletone<GooglePlayManager>.instance.reportAchievement("achievement_going_x");
				}
				if (points >= 50)
				{
					Singletone<GooglePlayManager>.instance.reportAchievement("achievement_playing_it_cool");
				}
				if (points >= 100)
				{
					Singletone<GooglePlayManager>.instance.reportAchievement("achievement_the_master");
				}
				if (points >= 300)
				{
					Singletone<GooglePlayManager>.instance.reportAchievement("achievement_the_god_itself");
				}
			}
		}
	}
}
