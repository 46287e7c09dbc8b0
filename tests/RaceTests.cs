/*
 * Plays races on the forest level and checks the car, the level and the results, driving time
 * through Example commands such as wait, hold, hit and pass. The tests cover level pieces that
 * appear and disappear, boost and stabilizer, checkpoint scoring, hardcore and softcore crashes,
 * bests and medals per mode, the rate prompt, Play Games posting and login, pause, tutorial and
 * restart. Race closes the tutorial first, and CrashAfter scores three points for each triple
 * checkpoint before crashing, so N triples give 3N points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	[Fact]
	public void LevelPlacesGroundAndObstaclesAheadAndRemovesThemBehind() {
		Race("Easy");
		Transform level = Find("Greenfield").transform;
		Assert.Equal("Ground", level.FindChild("Ground_Sprite_0").renderer.sortingLayerName);
		Assert.Equal("Cone", level.FindChild("Obstacle_1").renderer.material.name);
		Assert.Equal("Cone", level.FindChild("Obstacle_2").renderer.material.name);
		Do("wait 6");
		Assert.InRange(Find("Car").transform.position.x, 30, 40);
		Assert.Null(level.FindChild("Ground_Sprite_0"));
		Assert.Null(level.FindChild("Obstacle_1"));
		Assert.NotNull(level.FindChild("Ground_Sprite_12"));
		Assert.NotNull(level.FindChild("Obstacle_6"));
		HashSet<string> bag = new HashSet<string>();
		// Obstacles 3 to 5 must carry three different materials, so the set reaches a count of
		// three.
		for (int step = 3; step <= 5; step++) bag.Add(level.FindChild("Obstacle_" + step).renderer.material.name);
		Assert.Equal(3, bag.Count);
	}

	[Fact]
	public void HoldingTheScreenBoostsTheCarAndTheCameraFollows() {
		Race("Easy");
		Do("hold 0.5");
		Rigidbody2D car = Get<Rigidbody2D>("Car");
		float climb = car.velocity.y;
		Assert.True(climb > 0);
		Do("wait 0.5");
		Assert.Equal(climb, car.velocity.y);
		Assert.True(car.velocity.x > 0);
		Assert.InRange(Find("Camera").transform.position.x, 0.5f, car.transform.position.x + 4);
	}

	[Fact]
	public void BoostFadesWithHeightAndOverheating() {
		Race("Easy");
		Rigidbody2D car = Get<Rigidbody2D>("Car");
		// boostAt puts the car at 0.5 plus the height, zeroes its velocity and runs one frame;
		// because Step adds force times dt over mass, dividing by the step gives the push per unit
		// mass.
		Func<float, float> boostAt = height => {
			car.transform.position = new Vector3(car.transform.position.x, 0.5f + height, 0);
			car.velocity = new Vector2();
			Engine.Frame();
			return car.velocity.y / Engine.step;
		};
		Get<CarMover>("Car").ChargeSpeedUp();
		// A charged boost gives about 20 at height 1.5, about 10 at 2.25 and nothing at 3.5.
		Assert.InRange(boostAt(1.5f), 19.9f, 20.1f);
		Assert.InRange(boostAt(2.25f), 9.9f, 10.1f);
		Assert.Equal(0, boostAt(3.5f));
		// Some two hundred frames of boosting at height 1 overheat the car, so its push there
		// falls to about 5.
		for (int i = 0; i < 197; i++) boostAt(1);
		Assert.InRange(boostAt(1), 4.8f, 5.1f);
	}

	[Fact]
	public void FakeSpeedUpBoostsForItsTimeAndTheStabilizerRightsTheCar() {
		Race("Easy");
		Get<CarMover>("Car").FakeSpeedUp();
		Assert.True(Get<ParticleSystem>("Fire").isPlaying);
		Do("wait 1.1");
		Assert.False(Get<ParticleSystem>("Fire").isPlaying);
		// Tilted 30 degrees counterclockwise, the car is turned back within 0.1 s, which shows as
		// a negative, clockwise spin.
		Find("Car").transform.rotation = new Quaternion(30);
		Do("wait 0.1");
		Assert.True(Get<Rigidbody2D>("Car").angularVelocity < 0);
	}

	[Fact]
	public void CheckpointsScoreOneOrThreeAndPlayTheirSound() {
		Race("Easy");
		// Passing ground scores nothing and stays silent; a plain checkpoint adds 1 and a triple
		// adds 3, giving "4".
		Do("pass Ground");
		Assert.False(Get<AudioSource>("Ding").isPlaying);
		Do("pass Checkpoint", "pass CheckpointX3");
		Assert.Equal("4", Text("Score"));
		Assert.True(Get<AudioSource>("Ding").isPlaying);

		// The loop plays on while a checkpoint still overlaps and an untagged collider leaves.
		AudioSource loop = new GameObject("Hum", typeof(AudioSource)).GetComponent<AudioSource>();
		Get<CollisionAudioPlayer2D>("Car").sourceLoop = loop;
		Collider2D checkpoint = new GameObject("Checkpoint", typeof(Collider2D)).GetComponent<Collider2D>();
		checkpoint.gameObject.tag = "Checkpoint";
		Find("Car").SendMessage("OnTriggerEnter2D", checkpoint);
		Find("Car").SendMessage("OnTriggerExit2D", new GameObject("Ground", typeof(Collider2D)).GetComponent<Collider2D>());
		Assert.True(loop.isPlaying);
	}

	[Fact]
	public void HardcoreCrashWrecksTheCarAndShowsResultsAfterTheDelay() {
		Race("Extreme");
		CarDestroyer car = Get<CarDestroyer>("Car");
		Do("hit Obstacle_Dynamic");
		Assert.False(car.destroyed);
		Do("hit Ground");
		Assert.True(car.destroyed);
		Assert.Equal("burnt", Find("Body").renderer.material.name);
		Assert.True(Get<ParticleSystem>("Explosion").isPlaying);
		Assert.False(Get<CarMover>("Car").enabled);
		Assert.Null(Find("Wheels"));
		Assert.Null(Find("Pause"));
		Do("hold 0.2");
		Assert.False(Get<ParticleSystem>("Fire").isPlaying);
		Do("wait 1.7");
		Assert.Null(Find("Results"));
		Do("wait 0.2");
		Assert.NotNull(Find("Results"));
		Assert.Null(Find("Score"));
	}

	[Fact]
	public void SoftcoreSurvivesOneHitHealsAndBreaksOnASecondHit() {
		Race("Easy");
		CarDestroyer car = Get<CarDestroyer>("Car");
		Do("hit Ground", "hit Ground");
		Assert.True(car.wasHit);
		Assert.False(car.destroyed);
		Do("wait 5");
		Assert.False(car.wasHit);
		Assert.False(Get<ParticleSystem>("HitSmoke").isPlaying);
		Do("hit Ground", "wait 1.5", "hit Obstacle_Static");
		Assert.True(car.destroyed);
	}

	[Fact]
	public void ResultsKeepTheBestPerLevelAndModeWithItsMedal() {
		Race("Extreme");
		CrashAfter(10);
		Assert.Equal("30", Text("Points"));
		Assert.Equal("30", Text("Best"));
		Assert.Equal("bronze", Get<UITexture>("Medal").mainTexture.name);
		Assert.Equal(30, PlayerPrefs.GetInt(ResultsPopulator.HIGHEST_SCORE_FOREST_EXTREME, 0));
		Assert.Equal(0, PlayerPrefs.GetInt(ResultsPopulator.HIGHEST_SCORE_FOREST_EASY, 0));
		Assert.NotNull(Find("Login"));
		Do("click Restart", "click Play");
		CrashAfter(7);
		Assert.Equal("21", Text("Points"));
		Assert.Equal("30", Text("Best"));
		Assert.Equal("none", Get<UITexture>("Medal").mainTexture.name);
	}

	[Fact]
	public void EasyResultsKeepTheEasyBestWithTheEasyMedals() {
		Race("Easy");
		Repeat(15, "pass CheckpointX3");
		Do("hit Ground", "wait 1.5", "hit Ground", "wait 2");
		Assert.Equal("bronze", Get<UITexture>("Medal").mainTexture.name);
		Assert.Equal(45, PlayerPrefs.GetInt(ResultsPopulator.HIGHEST_SCORE_FOREST_EASY, 0));
		Assert.Equal(0, PlayerPrefs.GetInt(ResultsPopulator.HIGHEST_SCORE_FOREST_EXTREME, 0));
		Assert.Null(Find("RateUs"));
	}

	[Fact]
	public void RatePromptShowsOnceARunAndRemindAsksAgain() {
		Race("Extreme");
		CrashAfter(7);
		Do("rate remind");
		Assert.Equal(0, PlayerPrefs.GetInt("RATE_POPUP", 0));
		Do("click Restart", "click Play");
		CrashAfter(7);
		Assert.Null(Find("RateUs"));
		NewRun();
		Do("click Restart", "click Play");
		CrashAfter(7);
		Do("rate declined");
		Assert.Equal(1, PlayerPrefs.GetInt("RATE_POPUP", 0));
	}

	[Fact]
	public void SignedInResultsGoToPlayGamesAndAZeroRunGivesTheBadStart() {
		Singletone<GooglePlayConnection>.instance.connect();
		GooglePlayManager games = Singletone<GooglePlayManager>.instance;
		Race("Extreme");
		CrashAfter(4);
		Assert.Null(Find("Login"));
		Assert.Equal(12, games.scores["leaderboard_forest_highest_score_extreme"]);
		Assert.True(games.achievements["achievement_going_x"]);
		Assert.False(games.achievements.ContainsKey("achievement_bad_start"));
		Do("click Restart", "click Play");
		CrashAfter(0);
		Assert.True(games.achievements["achievement_bad_start"]);
	}

	[Fact]
	public void LoginSignsInRepostsTheRunAndHidesTheButton() {
		Race("Extreme");
		CrashAfter(4);
		Assert.NotEqual(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		Do("click Login");
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		Assert.Null(Find("Login"));
		Assert.Equal(12, Singletone<GooglePlayManager>.instance.scores["leaderboard_forest_highest_score_extreme"]);
	}

	[Fact]
	public void PauseStopsTimeUntilClickedAgainAndTheTutorialBlocksIt() {
		Do("click Easy", "click Forest", "click Pause");
		Assert.Equal("II", Text("Pause"));
		Do("click Play", "click Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Go", Text("Pause"));
		Assert.NotNull(Find("PausePanel"));
		float x = Find("Car").transform.position.x;
		Do("wait 1", "back");
		Assert.Equal(x, Find("Car").transform.position.x);
		Assert.Equal(0, Time.timeScale);
		Do("click Pause");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("PausePanel"));
		Do("back");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TutorialPausesUntilClosedAndNeverAgainKeepsItHidden() {
		Do("click Easy", "click Forest");
		Assert.Equal(0, Time.timeScale);
		Do("click Play");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("Tutorial"));
		Do("load race");
		Assert.Equal(0, Time.timeScale);
		Do("click NeverAgain", "load race");
		Assert.Null(Find("Tutorial"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void RestartReloadsTheRaceAndMenuReturnsUnpaused() {
		Race("Extreme");
		CrashAfter(0);
		int shown = AndroidAdMobController.instance.interstitialsShown;
		Do("click Restart");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, Find("Car").transform.position.x);
		Assert.Equal(shown, AndroidAdMobController.instance.interstitialsShown);
		Do("click Play", "click Pause", "click PauseMenu");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(shown + 1, AndroidAdMobController.instance.interstitialsShown);
	}
}
