/*
 * Checks the main menu as a fresh start leaves it: banners and what turns them off, the mode and
 * level buttons, the per-mode sums of level bests, the score-gated Desert unlock, purchases that
 * count only once BillingStore lists the product, interstitial pacing, the Play Games screens, the
 * back key, the pool samples and the ApplicationState singleton. Every test begins after
 * GameTest's constructor has run "load main" on cleared preferences and purchases, so any
 * preference a test sets must be followed by another "load main" to take effect.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void StartUpTurnsBannersOnUnlessNoBannersWasBought() {
		// The start-up in the constructor made exactly one banner; with the no-banners key saved,
		// a second start-up removes it and turns banners off.
		Assert.Single(AndroidAdMobController.instance.banners);
		PlayerPrefs.SetInt(AppManager.KEY_HAS_NO_BANNERS, 1);
		Do("load main");
		Assert.Empty(AndroidAdMobController.instance.banners);
		Assert.False(AdsManager.showBanners);
	}

	[Fact]
	public void ModeAndLevelButtonsStartThatRace() {
		Do("click Extreme");
		Assert.Null(Find("Modes"));
		// The state is captured before the level loads, so the Same check shows that loading the
		// race keeps that object instead of making a new one.
		ApplicationState state = ApplicationState.Instance;
		Do("click Forest");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Same(state, ApplicationState.Instance);
		Assert.Equal(ApplicationState.GameMode.HARDCORE, state.gameMode);
		Assert.Equal(ApplicationState.Level.GREENFIELD, state.level);
		Assert.NotNull(Find("Greenfield"));
		Assert.Null(Find("Desert"));
		// Starting the race shows the first interstitial, so the counter goes from zero to one.
		Assert.Equal(1, AndroidAdMobController.instance.interstitialsShown);
	}

	[Fact]
	public void ReturnSwitchesBackToTheModes() {
		Do("click Easy", "click Return");
		Assert.NotNull(Find("Modes"));
		Assert.Null(Find("Levels"));
	}

	[Fact]
	public void MenuShowsTheSumOfTheLevelBestsPerMode() {
		PlayerPrefs.SetInt(ResultsPopulator.HIGHEST_SCORE_FOREST_EASY, 1);
		PlayerPrefs.SetInt(ResultsPopulator.HIGHEST_SCORE_DESERT_EASY, 2);
		PlayerPrefs.SetInt(ResultsPopulator.HIGHEST_SCORE_SNOW_EASY, 3);
		PlayerPrefs.SetInt(ResultsPopulator.HIGHEST_SCORE_FOREST_EXTREME, 10);
		PlayerPrefs.SetInt(ResultsPopulator.HIGHEST_SCORE_DESERT_EXTREME, 20);
		PlayerPrefs.SetInt(ResultsPopulator.HIGHEST_SCORE_SNOW_EXTREME, 30);
		Do("load main");
		Assert.Equal("Easy: 6", Text("EasyBest"));
		Assert.Equal("Extreme: 60", Text("ExtremeBest"));
	}

	/// <summary>
	/// Extreme bests of 29 show neither the button nor the Desert, 30 show the buy button with the
	/// Desert still locked, and 100 unlock it outright with no button and no requirement text.
	/// </summary>
	[Theory]
	[InlineData(29, false, false)]
	[InlineData(30, true, false)]
	[InlineData(100, false, true)]
	public void ExtremeBestsShowTheUnlockButtonThenUnlockTheDesert(int extremeBests, bool canBuy, bool unlocked) {
		PlayerPrefs.SetInt(ResultsPopulator.HIGHEST_SCORE_SNOW_EXTREME, extremeBests);
		Do("load main", "click Extreme");
		Assert.Equal(canBuy, Find("UnlockDesert") != null);
		Assert.Equal(unlocked, Get<LevelStarter>("Desert").canExecute);
		Assert.Equal(unlocked ? "Desert" : "Desert (locked)", Text("DesertLabel"));
		Assert.Equal(unlocked, Find("DesertNeeds") == null);
	}

	[Fact]
	public void LevelUnlockChangesNothingUntilTheStoreSaysBought() {
		PlayerPrefs.SetInt(ResultsPopulator.HIGHEST_SCORE_SNOW_EXTREME, 30);
		Do("load main", "click Extreme", "click UnlockDesert");
		Assert.False(Get<LevelStarter>("Desert").canExecute);
		BillingStore.bought.Add("level_unlock_desert");
		Do("click UnlockDesert");
		Assert.True(Get<LevelStarter>("Desert").canExecute);
		Assert.Null(Find("UnlockDesert"));
	}

	[Fact]
	public void BoughtNoAdsTurnsBannersOffAndHidesItsButton() {
		Do("click NoAds");
		Assert.Single(AndroidAdMobController.instance.banners);
		BillingStore.bought.Add("remove_ads");
		Do("click NoAds");
		Assert.Equal(1, PlayerPrefs.GetInt(AppManager.KEY_HAS_NO_BANNERS, 0));
		Assert.Empty(AndroidAdMobController.instance.banners);
		Assert.Null(Find("NoAds"));
	}

	[Fact]
	public void InterstitialComesEveryFifteenthCallAndNeverWhileBannersAreOff() {
		AndroidAdMobController ads = AndroidAdMobController.instance;
		AdsManager.showFullScreenBanners(true);
		for (int i = 0; i < 14; i++) AdsManager.showFullScreenBanners(false);
		Assert.Equal(1, ads.interstitialsShown);
		AdsManager.showFullScreenBanners(false);
		Assert.Equal(2, ads.interstitialsShown);
		AdsManager.disableBanners();
		AdsManager.showFullScreenBanners(true);
		Assert.Equal(2, ads.interstitialsShown);
	}

	[Fact]
	public void AchievementsAndLeaderboardsButtonsOpenThePlayGamesScreens() {
		Do("click Achievements", "click Leaderboards");
		Assert.Contains("Play Games achievements:", log.ToString());
		Assert.Contains("Play Games leaderboards:", log.ToString());
	}

	/// <summary>
	/// Back from the pools scene returns to level 0 without quitting; back on the menu itself sets
	/// Engine.quit.
	/// </summary>
	[Fact]
	public void BackReturnsFromThePoolsAndQuitsFromTheMenu() {
		Do("load pools", "back");
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(Engine.quit);
		Do("back");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PoolSamplesSpawnDespawnAndReuse() {
		Do("load pools", "wait 6");
		string text = log.ToString();
		Assert.Contains("Delegate ran for pool Audio", text);
		Assert.Contains("Pool Audio: spawned Sound(Clone)", text);
		Assert.Contains("OnSpawned running for 'Sparks(Clone)' in pool 'Particles'", text);
		Assert.Contains("OnDespawned unning for 'Sparks(Clone)' in pool 'Particles'", text);
		Assert.Contains("Pool Particles: reused Sparks(Clone)", text);
	}

	[Fact]
	public void SingletonWithDuplicatesReplacesThemWithOneKeptAcrossLoads() {
		ApplicationState first = new GameObject("First", typeof(ApplicationState)).GetComponent<ApplicationState>();
		ApplicationState second = new GameObject("Second", typeof(ApplicationState)).GetComponent<ApplicationState>();
		ApplicationState state = ApplicationState.Instance;
		Assert.False(first);
		Assert.False(second);
		Do("load race");
		Assert.True(state);
		Assert.Same(state, ApplicationState.Instance);
	}
}
