// The example: it plays the engine's part for the game's scripts. It builds the scenes "main",
// "race" and "pools" with the objects and fields that the scripts read (textures and materials are
// blank placeholders), starts in "main" and carries out one command a line from standard input.
using System;
using System.Globalization;
using PathologicalGames;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Example
{
	/// <summary>
	/// Registration has to come first, because Engine.Load finds a builder by the scene's
	/// registered index. "load main" only queues the load, and the Frame inside Run carries it out.
	/// The loop ends at the end of input or once Engine.quit is set, for example by
	/// Application.Quit.
	/// </summary>
	public static void Main() {
		Register();
		Run("load main");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			// An exception from one line, such as an unknown object or an unparsable number, is
			// printed, and the session goes on.
			try {
				Run(line);
			} catch (Exception e) {
				Console.WriteLine("Error: " + e.Message);
			}
		}
	}

	/// <summary>
	/// The order of registration fixes the indices 0, 1 and 2 that Application.LoadLevel(int) and
	/// Application.loadedLevel use. Registering a name again replaces its builder and keeps its
	/// index.
	/// </summary>
	public static void Register() {
		Engine.Register("main", BuildMain);
		Engine.Register("race", BuildRace);
		Engine.Register("pools", BuildPools);
	}

	/// <summary>
	/// Splitting drops empty words, so "  wait   1.5" gives "wait" with arg "1.5". Only the first
	/// two words count. A missing arg becomes "", and Seconds then throws for hold and wait. An
	/// empty line or an unknown word prints the command list.
	/// </summary>
	public static void Run(string line) {
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words.Length > 0 ? words[0] : "") {
		// OnClick reaches the object the way a tap would. The following frame starts with any
		// scene load the click queued through Application.LoadLevel.
		case "click": Active(arg).SendMessage("OnClick"); Engine.Frame(); break;
		case "hold":
			// The bound is the number of frames in the held time: hold 0.5 gives Math.Round(0.5 /
			// 0.02) = 25 passes. Each pass raises one Charging event before its frame.
			for (int i = 0; i < Math.Round(Seconds(arg) / Engine.step); i++) {
				Gesture.Charging(new ChargedInfo());
				Engine.Frame();
			}
			// No frame follows the release, so its effects show only with the next command that
			// steps frames.
			Gesture.ChargeEnd(new ChargedInfo());
			break;
		// Engine.Run steps Math.Round(seconds / 0.02) frames and stops early once quit is set, so
		// wait 1 is 50 frames.
		case "wait": Engine.Run(Seconds(arg)); break;
		case "hit": Touch(arg, false); break;
		case "pass": Touch(arg, true); break;
		case "back":
			// A second frame carries out the scene load that the key may have asked for.
			Engine.PressKey(KeyCode.Escape);
			// Scripts see the key through Input.GetKeyDown only during this first frame, because
			// Frame clears the pressed keys at its end.
			Engine.Frame();
			Engine.Frame();
			break;
		case "rate":
			// A prompt exists only until it is answered, because answer destroys its object. With
			// several open, the first one in the returned array gets the answer.
			Object[] prompts = Object.FindObjectsOfType(typeof(AndroidRateUsPopUp));
			if (prompts.Length == 0) throw new Exception("no rate prompt is open");
			((AndroidRateUsPopUp)prompts[0]).answer(arg.ToUpperInvariant());
			break;
		// The load is only queued here and happens at the start of the Frame that follows.
		case "load": Application.LoadLevel(arg); Engine.Frame(); break;
		case "show": Show(); break;
		default: Console.WriteLine("Commands: click NAME, hold SECONDS, wait SECONDS, hit TAG, pass TAG, back, rate ANSWER, load SCENE, show"); break;
		}
	}

	/// <summary>
	/// The invariant culture makes "1.5" mean one and a half whatever the locale. Bad or empty text
	/// throws FormatException, which Main prints.
	/// </summary>
	static float Seconds(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>
	/// It throws instead of returning null, so a wrong name ends the command with a message naming
	/// it.
	/// </summary>
	static GameObject Active(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) throw new Exception("no active object " + name);
		return go;
	}

	/// <summary>The car touches (a collision) or passes (a trigger) an object with that tag.</summary>
	static void Touch(string tag, bool trigger) {
		GameObject car = Active("Car");
		// The other object lives only for this call. It gets a Collider2D, and both its name and
		// its tag are the given tag. For a trigger, enter and exit are sent back to back.
		GameObject other = new GameObject(tag, typeof(Collider2D));
		other.tag = tag;
		if (trigger) {
			car.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
			car.SendMessage("OnTriggerExit2D", other.GetComponent<Collider2D>());
		} else {
			Collision2D collision = new Collision2D();
			// Only gameObject is filled in, and the car's handlers receive this object by
			// SendMessage.
			collision.gameObject = other;
			car.SendMessage("OnCollisionEnter2D", collision);
		}
		Object.Destroy(other);
		// This frame lets the car's scripts act in Update on whatever the message changed.
		Engine.Frame();
	}

	static void Show() {
		// After the clock, each Transform found gives one line: a label's text in quotes, a
		// texture's name in brackets, a material's name in braces, "(playing)" while a particle
		// system or any child system is alive, and a rigidbody's 2D position and velocity. A label
		// "Score" with text "0" prints  Score "0".
		Console.WriteLine("time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s, time scale " + Time.timeScale);
		foreach (Transform t in Object.FindObjectsOfType(typeof(Transform))) {
			GameObject go = t.gameObject;
			string line = "  " + go.name;
			UILabel label = go.GetComponent<UILabel>();
			if (label) line += " \"" + label.text + "\"";
			UITexture texture = go.GetComponent<UITexture>();
			if (texture && texture.mainTexture) line += " [" + texture.mainTexture.name + "]";
			if (go.renderer && go.renderer.material) line += " {" + go.renderer.material.name + "}";
			ParticleSystem particles = go.GetComponent<ParticleSystem>();
			if (particles && particles.IsAlive(true)) line += " (playing)";
			Rigidbody2D body = go.GetComponent<Rigidbody2D>();
			if (body) line += " at " + (Vector2)t.position + ", speed " + body.velocity;
			Console.WriteLine(line);
		}
	}

	static GameObject Obj(string name, GameObject parent) {
		GameObject go = new GameObject(name);
		// A null parent leaves a root object, and Engine.Load destroys root objects on the next
		// load unless they are kept.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Objects are not woken while a build runs. Deactivating here means Awake and OnEnable wait
	/// until something activates the object.
	/// </summary>
	static GameObject Hidden(string name, GameObject parent) {
		GameObject go = Obj(name, parent);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Each component gets its own child object named for it, so GameObject.Find and Show reach it
	/// by that name.
	/// </summary>
	static T Part<T>(string name, GameObject parent) where T : Component {
		return Obj(name, parent).AddComponent<T>();
	}

	static UILabel Label(string name, GameObject parent, string text) {
		UILabel label = Part<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	static void BuildMain() {
		// Two panels are built: "Modes" is shown and "Levels" is hidden. The mode buttons swap
		// them one way and "Return" swaps them back. Here the back key quits instead of pausing.
		Part<AppManagerInitializer>("AppManagerInitializer", null);
		BackButtonController back = Part<BackButtonController>("BackKey", null);
		back.pauseWhenNotPaused = false;
		back.quitOnBack = true;

		GameObject modes = Obj("Modes", null), levels = Hidden("Levels", null);
		ModeButton("Easy", ApplicationState.GameMode.SOFTCORE, modes, levels);
		ModeButton("Extreme", ApplicationState.GameMode.HARDCORE, modes, levels);
		// The first shower keeps its default score mode and the second is set to EXTREME, so there
		// is one label per mode.
		Label("EasyBest", modes, "").gameObject.AddComponent<HighscoreShower>();
		Label("ExtremeBest", modes, "").gameObject.AddComponent<HighscoreShower>().scoreMode = HighscoreShower.ScoreMode.EXTREME;
		GameObject noAds = Obj("NoAds", modes);
		noAds.AddComponent<ShowInAppBuy>();
		noAds.AddComponent<HiderOnAdsDisable>();
		Part<OpenAchievements>("Achievements", modes).gameObject.AddComponent<HideIfNotUsingGoogleGames>();
		Part<OpenLeaderboard>("Leaderboards", modes).gameObject.AddComponent<HideIfNotUsingGoogleGames>();

		LevelButton("Forest", ApplicationState.Level.GREENFIELD, levels);
		// Desert and Snow start locked, while Forest does not. Lock returns a separate unlock
		// button, which gets the buy script. The two numbers become scoreValue, shown on the
		// locked label, and the lower canBuyScoreValue.
		Lock(LevelButton("Desert", ApplicationState.Level.DESERTSTORM, levels), "level_unlock_desert", 100, 30).AddComponent<ShowInAppBuyLevel>();
		Lock(LevelButton("Snow", ApplicationState.Level.SNOWONFIRE, levels), "level_unlock_frost", 200, 60).AddComponent<ShowInAppBuyLevelFrost>();
		ClickSwitcher switcher = Part<ClickSwitcher>("Return", levels);
		switcher.toShow = modes;
		switcher.toHide = levels;
	}

	static void ModeButton(string name, ApplicationState.GameMode mode, GameObject modes, GameObject levels) {
		// Mode buttons only set the mode and swap panels. Starting a race is left to the level
		// buttons.
		LevelStarter starter = Part<LevelStarter>(name, modes);
		starter.setMode = true;
		starter.mode = mode;
		starter.hideOnClick = modes;
		starter.showOnClick = levels;
	}

	static GameObject LevelButton(string name, ApplicationState.Level level, GameObject levels) {
		LevelStarter starter = Part<LevelStarter>(name, levels);
		starter.setLevel = true;
		starter.level = level;
		starter.startLevel = true;
		starter.showAdsIfNeeded = true;
		return starter.gameObject;
	}

	/// <summary>Locks a level button behind its updater; gives the unlock button.</summary>
	static GameObject Lock(GameObject button, string product, int score, int canBuyScore) {
		// With canExecute off, the LevelStarter stays on the button while the updater takes over
		// its labels.
		button.GetComponent<LevelStarter>().canExecute = false;
		DesertLevelSelectorUpdater updater = button.AddComponent<DesertLevelSelectorUpdater>();
		updater.levelSelectButton = button;
		updater.levelSelectLabelButton = Label(button.name + "Label", button, button.name + " (locked)").gameObject;
		updater.levelSelectSubLabelButton = Label(button.name + "Needs", button, score + " extreme points").gameObject;
		// The unlock button is made under the button's parent panel, so it is a sibling of the
		// locked button, not its child.
		updater.unlockButton = Obj("Unlock" + button.name, button.transform.parent.gameObject);
		// AppManager.purchase saves a bought product under this same id as a preference set to 1.
		updater.buyParameterName = product;
		updater.scoreValue = score;
		updater.canBuyScoreValue = canBuyScore;
		updater.boughtLevelName = button.name;
		return updater.unlockButton;
	}

	static void BuildRace() {
		// One car object carries the mover, destroyer, calculator and collision sound. The
		// destroyer holds references to the mover's thrusters, the score label, the pause button,
		// the camera and the hidden results window. Only checkpoint tags play the ding.
		GameObject car = Obj("Car", null);
		car.AddComponent<Rigidbody2D>();
		CarMover mover = car.AddComponent<CarMover>();
		car.AddComponent<VehicleController>();
		car.AddComponent<ToprqueStabilizer>();
		CarDestroyer destroyer = car.AddComponent<CarDestroyer>();
		PointsCalculator calculator = car.AddComponent<PointsCalculator>();
		CollisionAudioPlayer2D audio = car.AddComponent<CollisionAudioPlayer2D>();
		audio.tags = new string[] { "Checkpoint", "CheckpointX3" };
		audio.source = Part<AudioSource>("Ding", car);

		mover.engineDirection = Obj("Engine", car).transform;
		mover.engineDirection.rotation = new Quaternion(90);
		mover.power = 2;
		mover.speedUpPower = 20;
		mover.speedUpTime = 1;
		mover.workingBeforeOverheating = 2;
		mover.fire = Part<ParticleSystem>("Fire", car);
		mover.fire2 = Part<ParticleSystem>("Fire2", car);
		mover.jumpJets = Part<AudioSource>("JumpJets", car);
		mover.jumpJets.mute = true;

		Renderer body = Part<Renderer>("Body", car);
		body.material = new Material("paint");
		destroyer.bodyParts = new GameObject[] { body.gameObject };
		destroyer.disableParts = new GameObject[] { Obj("Wheels", car) };
		destroyer.playerVehicle = car;
		destroyer.smoke = Part<ParticleSystem>("Smoke", car);
		destroyer.explosion = Part<ParticleSystem>("Explosion", car);
		destroyer.hitSmoke = Part<ParticleSystem>("HitSmoke", car);
		// These are the mover's own two fire systems, so both scripts act on the same particle
		// objects.
		destroyer.thrustersToDisable = new ParticleSystem[] { mover.fire, mover.fire2 };
		destroyer.destroyedVehicleMaterial = new Material("burnt");
		destroyer.engineJets = Part<AudioSource>("EngineJets", car);
		destroyer.explosionSound = Part<AudioSource>("Boom", car);
		destroyer.calculator = calculator;
		destroyer.cameraHeightOffset = 2;
		destroyer.camera = Part<SmoothFollow2D>("Camera", null);
		destroyer.camera.target = car.transform;
		destroyer.camera.offset = new Vector2(4, 1);

		UILabel score = Label("Score", null, "0");
		// The score label is shared: the calculator writes its text and the destroyer holds its
		// object.
		calculator.pointsLabel = score;
		destroyer.scoreLabel = score.gameObject;
		UILabel pauseLabel = Label("Pause", null, "II");
		GamePause pause = pauseLabel.gameObject.AddComponent<GamePause>();
		pause.label = pauseLabel;
		pause.showOnPauseList = new GameObject[] { Hidden("PausePanel", null) };
		Part<MenuStarter>("PauseMenu", pause.showOnPauseList[0]);
		destroyer.pauseButton = pause.gameObject;
		Part<BackButtonController>("BackKey", null).pause = pause;

		GameObject tutorial = Obj("Tutorial", null);
		tutorial.AddComponent<TutorialShower>();
		// The tutorial object is the pause's activeBlocker, and both tutorial buttons close that
		// same window. "NeverAgain" also sets hideTutorialForever.
		pause.activeBlocker = tutorial;
		Part<TutorialStartGame>("Play", tutorial).window = tutorial;
		TutorialStartGame never = Part<TutorialStartGame>("NeverAgain", tutorial);
		never.window = tutorial;
		never.hideTutorialForever = true;

		GameObject results = Hidden("Results", null);
		destroyer.resultsWindow = results;
		ResultsPopulator populator = results.AddComponent<ResultsPopulator>();
		populator.calculator = calculator;
		populator.label = Label("Points", results, "");
		populator.scoreHighestLabel = Label("Best", results, "");
		populator.texture = Part<UITexture>("Medal", results);
		populator.prize_none = new Texture("none");
		populator.prize_bronze = new Texture("bronze");
		populator.prize_silver = new Texture("silver");
		populator.prize_gold = new Texture("gold");
		populator.rateText = "Enjoying the race? Rate the game.";
		populator.rateUrl = "market://details?id=com.example.jetcar";
		PlayServicesCaller login = Part<PlayServicesCaller>("Login", results);
		login.populator = populator;
		populator.loginToPlayButton = login.gameObject;
		Part<LevelRestarter>("Restart", results);
		Part<MenuStarter>("ResultsMenu", results);

		// Engine.Prefab takes the ground out of the scene list, so it is neither ticked nor
		// destroyed on load and only serves as a template. All three levels share it and the
		// obstacle arrays.
		GameObject ground = Engine.Prefab(new GameObject("Ground", typeof(Collider2D), typeof(Renderer), typeof(To2DLayer)));
		ground.tag = "Ground";
		ground.GetComponent<Collider2D>().size = new Vector2(5, 1);
		ground.GetComponent<To2DLayer>().layerName = "Ground";
		// There is one easy obstacle and three normal ones.
		GameObject[] easy = { Obstacle("Cone") }, normal = { Obstacle("Rock"), Obstacle("Wall"), Obstacle("Barrel") };
		LevelActivator activator = Part<LevelActivator>("LevelActivator", null);
		activator.greenfieldLevel = Level("Greenfield", car, ground, easy, normal);
		activator.desertLevel = Level("Desert", car, ground, easy, normal);
		activator.snowLevel = Level("Snow", car, ground, easy, normal);

		// The car's parts were placed at its origin; now it stands 1 above the ground's top.
		car.transform.position = new Vector3(0, 1.5f, 0);
	}

	static GameObject Obstacle(string name) {
		// Every obstacle is a prefab tagged "Obstacle_Static", with a material named after it.
		GameObject obstacle = Engine.Prefab(new GameObject(name, typeof(Collider2D), typeof(Renderer)));
		obstacle.tag = "Obstacle_Static";
		obstacle.GetComponent<Renderer>().material = new Material(name);
		return obstacle;
	}

	static GameObject Level(string name, GameObject car, GameObject ground, GameObject[] easy, GameObject[] normal) {
		// Each level is a hidden root object with its own generator aimed at the car. The three
		// differ only by name, and LevelActivator holds all of them.
		LevelGenerator generator = Hidden(name, null).AddComponent<LevelGenerator>();
		generator.target = car.transform;
		generator.spritePrefab = ground;
		generator.beginningObstaclesPrefabs = easy;
		generator.obstaclesPrefabs = normal;
		generator.beginEasyCount = 3;
		generator.stepX = 5;
		generator.obstacleStepX = 10;
		generator.forwardDistance = 30;
		generator.removalDistance = 15;
		generator.forwardObstacleDistance = 30;
		generator.removalObstacleDistance = 20;
		generator.obstacleGenerationHeight = 1;
		return generator.gameObject;
	}

	static void BuildPools() {
		// The sparks are a prefab outside the scene, and loop is off so a spawned copy stops by
		// itself.
		ParticleSystem sparks = Engine.Prefab(new GameObject("Sparks", typeof(ParticleSystem), typeof(OnSpawnedExample))).GetComponent<ParticleSystem>();
		sparks.loop = false;
		GameObject audioPool = Obj("AudioPool", null);
		// Pools register in PoolManager.Pools from Awake, which runs only after the build. The
		// spawners find them by the names "Audio" and "Particles", so these strings must match.
		audioPool.AddComponent<SpawnPool>().poolName = "Audio";
		audioPool.AddComponent<ReallySimpleAudioSpawner>().prefab = Engine.Prefab(new GameObject("Sound", typeof(AudioSource))).GetComponent<AudioSource>();
		Part<SpawnPool>("ParticlePool", null).poolName = "Particles";
		ReallySimpleParticleSpawner spawner = Part<ReallySimpleParticleSpawner>("ParticleSpawner", null);
		spawner.poolName = "Particles";
		spawner.prefab = sparks;
		ParticleWaitTest waitTest = Part<ParticleWaitTest>("WaitTest", null);
		waitTest.particlesPoolName = "Particles";
		waitTest.particleSystemPrefab = sparks;
		Part<OnCreatedDelegateExample>("Delegate", null);
		BackButtonController back = Part<BackButtonController>("BackKey", null);
		back.pauseWhenNotPaused = false;
		// In this scene, back returns to the main scene instead of quitting.
		back.quitToMainOnBack = true;
	}
}
