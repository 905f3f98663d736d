// The scenes, built in code from the project's classes (there are no engine scene files here).
using System.Collections.Generic;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// The parent is set before the local position, so x, y and z are offsets from the parent, or
	/// world coordinates when there is none.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
		var o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// An inactive object gets no Awake, Start or Update until it is activated, and its children
	/// count as inactive with it.
	/// </summary>
	static GameObject Off (GameObject o) {
		o.SetActive(false);
		return o;
	}

	/// <summary>
	/// Only main cameras get the MainCamera tag and a GrayscaleEffect. Camera.main takes the first
	/// active, enabled one in creation order.
	/// </summary>
	static Camera Camera (string name, bool main, Transform parent = null) {
		var o = Make(name, parent);
		if (main) {
			o.tag = "MainCamera";
			o.AddComponent<GrayscaleEffect>();
		}
		return o.AddComponent<Camera>();
	}

	static UILabel Label (string name, GameObject parent, string text = "", bool active = true) {
		var label = Make(name, parent.transform).AddComponent<UILabel>();
		label.text = text;
		label.gameObject.SetActive(active);
		return label;
	}

	static GameObject Button (string name, GameObject parent) {
		var o = Make(name, parent.transform);
		o.AddComponent<UIButton>();
		return o;
	}

	static AudioSource Source (GameObject o, AudioClip clip = null) {
		var source = o.AddComponent<AudioSource>();
		source.clip = clip;
		return source;
	}

	/// <summary>
	/// With the default delay of -1 no auto-player is added. Otherwise one is added disabled, so it
	/// is awoken but gets no Start or Update until something enables it.
	/// </summary>
	static USSequencer Sequence (string name, float delay = -1) {
		var sequence = Make(name).AddComponent<USSequencer>();
		if (delay >= 0) {
			var auto = sequence.gameObject.AddComponent<AutoPlaySequence>();
			auto.sequence = sequence;
			auto.delay = delay;
			auto.enabled = false;
		}
		return sequence;
	}

	/// <summary>
	/// The template is built inactive, so it never runs itself. Copies made by Instantiate keep
	/// that state until they are switched on, as SpawnPool.Spawn does.
	/// </summary>
	static T Prefab<T> (string name, Vector3 size) where T : Component {
		var o = Off(Make(name));
		o.AddComponent<Renderer>();
		o.AddComponent<Collider>().size = size;
		return o.AddComponent<T>();
	}

	/// <summary>
	/// The flare sits at the rear at z = -size/2, which is -2 for the 4-long car and -4 for the
	/// 8-long truck. As a child it is copied with the car, and the copy's flares field then points
	/// at the copied children.
	/// </summary>
	static Transform Flare (string name, EnemyCarMover car, float x) {
		var flare = Make(name, car.transform, x, 0.5f, -car.size / 2);
		flare.AddComponent<Renderer>();
		return flare.transform;
	}

	public static void Game () {
		var menuCamera = Camera("Menu Camera", true);
		var menuGui = Camera("Menu GUI Camera", false).gameObject;
		var rig = Make("Camera Rig");
		var gameplayCamera = Camera("Gameplay Camera", true, rig.transform);
		var gameplayGui = Camera("Gameplay GUI Camera", false).gameObject;
		// Both main cameras exist, but the gameplay one is switched off here, so Camera.main
		// starts as the menu camera.
		Off(gameplayCamera.gameObject);
		Off(gameplayGui);

		var sfx = Make("SFX").AddComponent<SFXManager>();
		sfx.bikeLoop = new AudioClip("bike loop");
		sfx.nitroOn = new AudioClip("nitro on");
		sfx.nitroOff = new AudioClip("nitro off");
		sfx.nitroOff_shift = new AudioClip("nitro shift");
		sfx.nitroLoop = new AudioClip("nitro loop");
		sfx.startGame = new AudioClip("start");
		sfx.endGame = new AudioClip("game over");
		sfx.MenuSoundTheme = new AudioClip("menu theme");
		// All three sources sit on the one SFX object; only the motor source gets a clip, and it
		// loops.
		sfx.Music = Source(sfx.gameObject);
		sfx.bikeAdditional = Source(sfx.gameObject);
		sfx.motorSource = Source(sfx.gameObject, sfx.bikeLoop);
		sfx.motorSource.loop = true;

		Make("Ambient Light").AddComponent<AmbientLightAdjuster>().ambientLightColor = new Color(0.6f, 0.6f, 0.7f);
		var ads = Make("Admob").AddComponent<AdmobPlugin>();
		ads.androidID = "android-banner-unit";
		ads.iosID = "ios-banner-unit";
		// Each pool registers under its poolName in its Awake. TrafficPool allows 12 spawned
		// copies of each prefab, and 0 means no limit. VfxPool is the pool the sparkle despawns
		// into.
		foreach (var (name, limit) in new[] { ("TrafficPool", 12), ("RoadTiles", 0), ("VfxPool", 0) }) {
			var pool = Make(name).AddComponent<SpawnPool>();
			pool.poolName = name;
			pool.limit = limit;
		}

		// Gameplay GUI, hidden until Play; the game-over part until the crash.
		var meters = Label("Meters", gameplayGui, "0");
		// These labels are built inactive, so Visible skips them and show prints them only once
		// they are activated.
		var wheely = Label("Wheely", gameplayGui, "", false);
		var fly = Label("Fly", gameplayGui, "", false);
		Button("Nitro", gameplayGui).AddComponent<NitroButton>();
		var pause = Button("Pause", gameplayGui).AddComponent<PauseButton>();
		// Both curves have keyframes at times 0 and 1: the start curve falls from 1 to 0, and the
		// end curve rises from 0 to 1.
		pause.curveStartPause = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		pause.curveEndPause = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		pause.label = Label("Paused", gameplayGui, "Paused", false).gameObject;
		// The restart button is inactive at first; its LoadScene reloads this same Game scene.
		var restart = Off(Button("Restart", gameplayGui));
		restart.AddComponent<LoadScene>().SceneName = "Game";

		var manager = Make("Player Car Manager").AddComponent<PlayerCarManager>();
		manager.commonSpeed = 50;
		manager.speedUps = new List<PlayerCarManager.SpeedUp> {
			new PlayerCarManager.SpeedUp { speed = 70, time = 3 },
			new PlayerCarManager.SpeedUp { speed = 90, time = 20 } };
		manager.coinsLabel = Label("Coins", gameplayGui, "0");
		manager.label = Label("Message", gameplayGui);
		manager.wheelyLabel = wheely;
		manager.menuCommonCoins = Label("Total Coins", menuGui);

		var state = Make("Game State").AddComponent<GameState>();
		state.menuCamera = menuCamera;
		state.menuGUICamera = menuGui.GetComponent<Camera>();
		state.gamePlayCamera = gameplayCamera;
		state.gamePlayGUICamera = gameplayGui.GetComponent<Camera>();
		// Both sequences get disabled auto-players, with delays of 0.5 and 1.
		state.startGameSequences = new List<USSequencer> { Sequence("Start Sequence", 0.5f), Sequence("Go Sequence", 1) };

		// Menu GUI: Options/Back switch objects, Help/Close Help switch panels.
		var mainMenu = Make("Main Menu", menuGui.transform);
		var mainPanel = mainMenu.AddComponent<UIPanel>();
		Button("Play", mainMenu).AddComponent<ChangeGameState>().StateToChange = GameState.gameStateEnum.GAMEPLAY;
		Button("Achievements", mainMenu).AddComponent<AchievementsButton>();
		Button("Leaderboards", mainMenu).AddComponent<LeaderboardsButton>();
		var options = Off(Make("Options Menu", menuGui.transform));
		Label("Options Title", options, "options");
		var toOptions = Button("Options", mainMenu).AddComponent<SwitchGameobjects>();
		var back = Button("Back", options).AddComponent<SwitchGameobjects>();
		// These are chained assignments: Options hides the main menu and shows the options menu,
		// and Back does the reverse.
		toOptions.disable = back.enable = mainMenu;
		toOptions.enable = back.disable = options;
		var help = Make("Help Panel", menuGui.transform);
		var helpPanel = help.AddComponent<UIPanel>();
		// The help objects stay active; the disabled panel alone hides its label and its Close
		// Help button from click and show.
		helpPanel.enabled = false;
		Label("Help Text", help, "tilt to steer, hold Nitro for a wheelie, collect coins");
		var toHelp = Button("Help", mainMenu).AddComponent<SwitchUIPanels>();
		var closeHelp = Button("Close Help", help).AddComponent<SwitchUIPanels>();
		// Help disables the main panel and enables the help panel, and Close Help does the
		// reverse. While help is up, the main buttons cannot be clicked.
		toHelp.disable = closeHelp.enable = mainPanel;
		toHelp.enable = closeHelp.disable = helpPanel;

		// The road: tiles that scroll and recycle, a scrolling texture, and the ground.
		var tiles = new List<GameObject>();
		// Two inactive road tile templates are built, each with a start locator at its origin and
		// an end locator 100 units ahead on z.
		foreach (var name in new[] { "Road Tile A", "Road Tile B" }) {
			var tile = Off(Make(name)).AddComponent<RoadTile>();
			tile.gameObject.AddComponent<Renderer>();
			tile.startLocator = Make("Start", tile.transform).transform;
			tile.endLocator = Make("End", tile.transform, 0, 0, 100).transform;
			tiles.Add(tile.gameObject);
		}
		// The road manager is placed 20 units back, with its direction along -z.
		var roadManager = Make("Road Manager", null, 0, 0, -20).AddComponent<RoadManager>();
		roadManager.prefabs = tiles;
		roadManager.direction = new Vector3(0, 0, -1);
		var stripes = Make("Road Stripes", null, 0, 0.01f, 50);
		stripes.AddComponent<Renderer>();
		stripes.AddComponent<coordsMove>();
		var ground = Make("road", null, 0, -0.5f, 0);
		// The ground is a box 40 wide and 2000 long, set half a unit below the origin.
		ground.AddComponent<Collider>().size = new Vector3(40, 1, 2000);
		var groundBody = ground.AddComponent<Rigidbody>();
		groundBody.isKinematic = true;
		groundBody.useGravity = false;
		var groundPhys = ground.AddComponent<PhysImpuls>();
		groundPhys.useCommonSpeed = true;
		groundPhys.direction = new Vector3(0, 0, -1);

		// Traffic: three lanes 6.1 apart, cars, a truck and a coin group.
		var traffic = Make("Traffic Generator", null, 0, 0.75f, 120).AddComponent<TrafficGenerator>();
		traffic.isActive = true;
		traffic.trafficDensity = 60;
		traffic.trafficHolder = Make("Traffic").transform;
		traffic.spawnPoints = new List<SpawnPoint>();
		var turns = new[] { SpawnPoint.allowedTurns.RIGHT, SpawnPoint.allowedTurns.BOTH, SpawnPoint.allowedTurns.LEFT };
		for (int i = 0; i < 3; i++) {
			// x = (i - 1) * 6.1 puts the lanes at -6.1, 0 and 6.1. From the left lane to the
			// right, minSpeed runs 20, 25, 30 and the turns run RIGHT, BOTH, LEFT.
			var point = Make("Spawn Point " + (i + 1), traffic.transform, (i - 1) * 6.1f).AddComponent<SpawnPoint>();
			point.minSpeed = 20 + 5 * i;
			point.turns = turns[i];
			traffic.spawnPoints.Add(point);
		}
		traffic._prefabs = new List<GameObject>();
		foreach (var (name, length) in new[] { ("Car", 4f), ("Truck", 8f) }) {
			// The collider is 2 wide, 1.5 high and as long as the vehicle; size holds the same
			// length, which the flares then use.
			var car = Prefab<EnemyCarMover>(name, new Vector3(2, 1.5f, length));
			car.size = length;
			car.flares = new[] { Flare("Flare L", car, -1), Flare("Flare R", car, 1) };
			traffic._prefabs.Add(car.gameObject);
		}
		var coin = Prefab<Rotation>("Coin", Vector3.one);
		coin.gameObject.layer = LayerMask.NameToLayer("Coin");
		coin.axis = new Vector3(0, 90, 0);
		// The coin group is a COIN-type EnemyCarMover with three points 4 apart on z. coinPrefab
		// lies outside its tree, so copies of the group share the one coin template.
		var coins = Off(Make("Coins"));
		coins.AddComponent<EnemyCarMover>().type = EnemyCarMover.trafficCarType.COIN;
		var spawner = coins.AddComponent<CoinsSpawner>();
		spawner.coinPrefab = coin.transform;
		spawner.points = new[] { Make("Point 1", coins.transform).transform, Make("Point 2", coins.transform, 0, 0, 4).transform, Make("Point 3", coins.transform, 0, 0, 8).transform };
		traffic.coinsPrefabs = new List<GameObject> { coins };
		// The sparkle's SelfDespawnDelay names VfxPool, which matches the pool made above.
		var sparkle = Off(Make("Sparkle"));
		sparkle.AddComponent<Renderer>();
		sparkle.AddComponent<ParticleSystem>();
		sparkle.AddComponent<SelfDespawnDelay>().poolName = "VfxPool";

		// The bike follows the Steer object; the rider sits on it with his head clear of the bike.
		var steer = Make("Steer", null, 0, 0.6f, 0).AddComponent<AccControll>();
		// The steering limits equal the outer lane offsets of ±6.1.
		steer.leftMax = -6.1f;
		steer.rightMax = 6.1f;
		// The bike starts where Steer is, at y 0.6.
		var bike = Make("Bike", null, 0, 0.6f, 0);
		var controller = bike.AddComponent<CarController>();
		var follow = bike.AddComponent<SmoothFollow>();
		var bikePhys = bike.AddComponent<PhysImpuls>();
		bikePhys.direction = new Vector3(0, 1, -1);
		bikePhys.power = 10;
		var bikeBody = bike.AddComponent<Rigidbody>();
		bikeBody.isKinematic = true;
		bikeBody.useGravity = false;
		bike.AddComponent<Collider>().size = new Vector3(1, 1, 2);
		var anim = bike.AddComponent<Animation>();
		anim.AddClip("wheeleOn", 1);
		var body = Make("Body", bike.transform);
		body.AddComponent<Renderer>();
		// The shadow is 0.55 below the body, which sits at the bike's y of 0.6, so it ends up at
		// world y 0.05.
		var shadow = Make("Shadow", body.transform, 0, -0.55f, 0);
		shadow.AddComponent<Renderer>();
		shadow.AddComponent<shadowDirection>();
		// The flame is inactive, placed 0.3 up and 1 back from the bike.
		var flame = Off(Make("Nitro Flame", bike.transform, 0, 0.3f, -1));
		flame.AddComponent<Renderer>();
		// The rider sits 1 up and 0.3 back. The pelvis gets a Rigidbody that is not set kinematic,
		// unlike the bike's.
		var rider = Make("Rider", bike.transform, 0, 1, -0.3f).AddComponent<RagDollManager>();
		rider.rootBone = Make("Pelvis", rider.transform);
		rider.rootBone.AddComponent<Rigidbody>();
		rider.rootBone.AddComponent<PhysImpuls>().direction = new Vector3(0, 0.3f, 0.5f);
		// The head is 0.6 above the pelvis, so at world y 0.6 + 1 + 0.6 = 2.2.
		var head = Make("Head", rider.rootBone.transform, 0, 0.6f, 0);
		head.AddComponent<Renderer>();
		head.AddComponent<Collider>().size = new Vector3(0.4f, 0.4f, 0.4f);
		var headHit = head.AddComponent<BikerHeadHit>();
		headHit.flyLabel = fly;
		headHit.ouchs = new[] { new AudioClip("ouch 1"), new AudioClip("ouch 2") };
		// Steer is the follow target; the body and the rider fill carBody and carMain.
		follow.target = steer.transform;
		follow.carBody = body;
		follow.carMain = rider.gameObject;

		// The camera rig follows the bike by the offset of a point on it.
		var shake = rig.AddComponent<shaker>();
		// The camera point is 3 up and 6 behind the bike, and moves with it as its child.
		shake.indicator = Make("Camera Point", bike.transform, 0, 3, -6).transform;
		shake.target = bike.transform;
		shake.strength = -0.5f;

		// Both fields get the same Steer component.
		controller.controllMuzzle = controller.AcceleratorPointer = steer;
		controller.nitroVFX = flame;
		controller.coinVFX = sparkle;
		controller.coinSoundFX = new AudioClip("coin");
		controller.crashSoundFX = new AudioClip("crash");
		controller.anim = anim;
		controller.ragDoll = rider;
		controller.roadPhys = groundPhys;
		controller.metersLabel = meters;
		controller.flyLabel = fly;
		// The game-over label and both final labels are built inactive.
		controller.gameOverLabel = Label("Game Over", gameplayGui, "game over", false);
		controller.restartButton = restart.GetComponent<UIButton>();
		controller.final_coinsLabel = Label("Final Coins", gameplayGui, "", false);
		controller.final_metersLabel = Label("Final Distance", gameplayGui, "", false);
		// No delay is given, so this sequence has no auto-player.
		controller.gameOverSequence = Sequence("Game Over Sequence");
	}

	public static void CutsceneSample () {
		Camera("Main Camera", true).transform.position = new Vector3(10, 2, 0);
		// The cutscene's auto-player has a delay of 2 and is enabled at once, unlike those in
		// Game.
		var cutscene = Sequence("Cutscene", 2);
		cutscene.Duration = 3;
		cutscene.GetComponent<AutoPlaySequence>().enabled = true;
		var character = Make("Character", null, 0, 1, 0);
		character.AddComponent<Rigidbody>().useGravity = false;
		character.AddComponent<Renderer>();
		var controls = character.AddComponent<BasicCharacterControls>();
		controls.cutscene = cutscene;
		controls.strength = 300;
		var slowed = Sequence("Slowed Sequence");
		// The slowed sequence's AlterPlaybackForASequence points at that same sequence.
		slowed.gameObject.AddComponent<AlterPlaybackForASequence>().sequence = slowed;
		// Its OnGUI text is what show prints after "gui:".
		Make("Help").AddComponent<BasicCharacterControllerGUI>();
	}
}
