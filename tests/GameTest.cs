using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh run of the example in "main": no objects kept, no preferences, nothing
/// bought, and the log captured.
/// </summary>
public abstract class GameTest
{
	protected readonly StringWriter log = new StringWriter();

	protected GameTest() {
		// Drops AdsManager's banner of the last test, so the next start-up creates one again.
		AdsManager.disableBanners();
		Engine.Reset();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
		PlayerPrefs.DeleteAll();
		BillingStore.bought.Clear();
		AdsManager.fullScreenSkip = 0;
		NewRun();
		Console.SetOut(log);
		Example.Register();
		Do("load main");
	}

	/// <summary>What a new start of the app forgets: the rate prompt shown this run.</summary>
	protected static void NewRun() {
		typeof(ResultsPopulator).GetField("showedThisTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	protected static void Do(params string[] commands) {
		foreach (string command in commands) Example.Run(command);
	}

	protected static void Repeat(int times, string command) {
		for (int i = 0; i < times; i++) Example.Run(command);
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

	protected static string Text(string name) { return Get<UILabel>(name).text; }

	/// <summary>Starts a race of that mode on the forest level and closes the tutorial.</summary>
	protected static void Race(string mode) { Do("click " + mode, "click Forest", "click Play"); }

	/// <summary>The race goes on through that many triple checkpoints, then crashes (in hardcore) and shows the results.</summary>
	protected static void CrashAfter(int triples) {
		Repeat(triples, "pass CheckpointX3");
		Do("hit Ground", "wait 2");
		Assert.NotNull(Find("Results"));
	}
}
