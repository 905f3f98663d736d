/*
 * Runs the game end to end from text commands and checks what it prints along with the state of
 * its objects. Each test starts with Play, which resets the static state that outlives a scene,
 * starts a scene through Program.Start and reseeds Random. Later Do calls feed more commands, and
 * each call returns only the text printed since the last one. The Local dictionaries are static
 * and keep values from earlier tests, so tests either compare against a count read first or remove
 * an entry before they run. Several tests begin with Crash, which plays seed 16 into the truck
 * crash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time, as set by the assembly attribute above, because they share Console
/// output and static game state. xUnit builds a new instance for each test, so output and read
/// start empty.
/// </summary>
public class GameTests {
	StringWriter output = new StringWriter();
	/// <summary>
	/// The number of characters of output that Do has already returned.
	/// </summary>
	int read;

	/// <summary>
	/// Starts the scene as a new player process would, fixes the traffic's random seed and runs
	/// the commands; returns what was printed.
	/// </summary>
	string Play (string scene, int seed, params string[] commands) {
		// The redirect comes before Program.Start, so text printed while the scene starts is
		// captured too.
		Console.SetOut(output);
		// These statics outlive the previous test's scene, so they are reset before the new one
		// starts.
		PauseButton.isPaused = BikerHeadHit.isFlying = false;
		Time.timeScale = 1;
		RenderSettings.ambientLight = default;
		GoogleMobileAds.Api.BannerView.shown = null;
		Input.acceleration = Vector3.zero;
		Input.held.Clear();
		Program.Start(scene);
		// Seeding after Program.Start means only draws made while the commands run follow the
		// seed. The fixed traffic of seed 16 in later tests depends on this.
		UnityEngine.Random.InitState(seed);
		return Do(commands);
	}

	/// <summary>Runs the commands; returns what they printed.</summary>
	string Do (params string[] commands) {
		foreach (var command in commands)
			Program.Do(command);
		// If output holds 120 characters and read is 100, this returns the last 20 characters and
		// read becomes 120.
		string text = output.ToString().Substring(read);
		read += text.Length;
		return text;
	}

	/// <summary>
	/// This also finds inactive objects. First throws InvalidOperationException when no object has
	/// the name.
	/// </summary>
	static GameObject Named (string name) { return Engine.objects.First(o => o.name == name); }
	/// <summary>
	/// Where(c =&gt; c) drops objects that lack the component, through the Object's bool
	/// conversion.
	/// </summary>
	static T[] Active<T> () where T : Component { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c).ToArray(); }
	static PlayerCarManager Manager { get { return PlayerCarManager.Instance(); } }
	/// <summary>
	/// Returns 0 for a board that was never reported.
	/// </summary>
	static long Best (string board) { return Local.best.GetValueOrDefault(board); }
	static int Steps (string id) { return Local.steps.GetValueOrDefault(id); }

	[Fact]
	public void MenuShowsSavedCoinsMusicBannerAndLight () {
		// Set before Play so the menu reads it. The trailing space in "42 " keeps a total such as
		// 420 from matching.
		PlayerPrefs.SetInt("commonCoins", 42);
		string screen = Play("Game", 1, "show");
		Assert.Contains("sound: play menu theme (loop)", screen);
		Assert.Contains("camera: Menu Camera", screen);
		Assert.Contains("label Total Coins: 42 ", screen);
		Assert.Contains("ad banner: SmartBanner at Bottom (ios-banner-unit)", screen);
		Assert.Contains("ambient light: RGBA(0.600, 0.600, 0.700, 1.000)", screen);
	}

	[Fact]
	public void PlaySwitchesToGameplayOnceAndStartsTheSequencesAfterTheirDelays () {
		// This baseline is needed because Local.steps keeps counts from earlier tests. Two Play
		// clicks must add only one step.
		int plays = Steps(AchievementsManager.Achieves.incPlayingGame);
		string screen = Play("Game", 1, "click Play", "click Play", "run 0.55");
		Assert.Equal(GameState.gameStateEnum.GAMEPLAY, GameState.Instance.currentState);
		Assert.Equal(plays + 1, Steps(AchievementsManager.Achieves.incPlayingGame));
		// The newlines pin the order: the theme stops, the start sound plays, then the Play button
		// is gone.
		Assert.Contains("sound: stop menu theme\nsound: play start\nno visible Play\n", screen);
		Assert.Contains("sequence: play Start Sequence", screen);
		Assert.DoesNotContain("Go Sequence", screen);
		screen = Do("run 0.5", "show");
		Assert.Contains("sequence: play Go Sequence", screen);
		Assert.Contains("camera: Gameplay Camera", screen);
		Assert.Contains("button Nitro", screen);
		Assert.DoesNotContain("button Achievements", screen);
	}

	[Fact]
	public void TiltSteersWithinTheLanesDistanceCountsSpeedUpsComeAndTheRoadRecycles () {
		Play("Game", 1, "click Play", "tilt 0.05", "run 1");
		Transform steer = Named("Steer").transform, bike = Named("Bike").transform;
		// A tilt of 0.05 is expected to leave the steer where it was.
		Assert.Equal(0, steer.position.x);
		Do("tilt 0.3", "run 0.5");
		Assert.Equal(3, steer.position.x, 2);
		// The bike is expected to trail the steer, which has already reached 3.
		Assert.InRange(bike.position.x, 0.5f, 2.9f);
		Assert.InRange(Named("Body").transform.localRotation.eulerAngles.z, 1, 30);
		Do("run 0.5");
		Assert.Equal(10, CarController.Instance.meters, 2);
		Do("run 0.1");
		// 6.1 is the outer x the steer is expected to stop at. The car test expects -6.1 on the
		// other side.
		Assert.Equal(6.1f, steer.position.x, 3);
		Assert.Contains("label Message: speeding up!", Do("run 1", "show"));
		Assert.InRange(Manager.commonSpeed, 50.1f, 69.9f);
		Assert.Contains("label Message: \n", Do("run 2", "show"));
		Assert.Equal(70, Manager.commonSpeed);
		var tiles = Active<RoadTile>().OrderBy(t => t.transform.position.z).ToArray();
		Assert.Equal(2, tiles.Length);
		Assert.InRange(tiles[0].endLocator.position.z, -20, 80);
		// The two tiles are expected to join end to start to within 3 decimals.
		Assert.Equal(tiles[0].endLocator.position.z, tiles[1].startLocator.position.z, 3);
		Assert.Contains(Engine.objects, o => o.name == "Road Tile B(Clone)");
	}

	[Fact]
	public void CarsSpawnAtTheirPointsSpacedByDensityTurnWithBlinkersAndLeaveBehind () {
		Play("Game", 15, "tilt 0.3", "click Play", "run 0.1");
		var first = Active<EnemyCarMover>().Single();
		// Comparing a tuple checks position, speed and type in one assert, and a failure shows all
		// three.
		Assert.Equal((0f, 25f, EnemyCarMover.trafficCarType.LEFT_TURN), (first.transform.position.x, first.speed, first.type));
		bool blinked = false;
		float yaw = 0, gap = 0;
		// 300 frames of 0.0167 s make about 5 s.
		for (int frame = 0; frame < 300; frame++) {
			Do("run 0.0167");
			if (gap == 0 && Active<EnemyCarMover>().Length > 1)
				gap = (first.transform.position - Named("Traffic Generator").transform.position).magnitude;
			blinked |= first.flares[0].renderer.enabled;
			float y = first.transform.rotation.eulerAngles.y;
			yaw = Math.Max(yaw, y > 180 ? 360 - y : 0);
		}
		Assert.InRange(gap, 63.3f, 64.5f);
		Assert.True(blinked);
		Assert.Equal(-6.1f, first.transform.position.x, 3);
		Assert.Equal(10, yaw, 1);
		Assert.Equal(0, first.transform.rotation.eulerAngles.y, 2);
		Assert.False(first.flares[0].renderer.enabled);
		var group = Active<CoinsSpawner>().OrderBy(g => g.transform.position.z).First();
		var coins = group.spawned.ToArray();
		Assert.Equal(3, coins.Length);
		while (group.gameObject.activeSelf)
			Do("run 0.02");
		// The coin group is expected to deactivate between z -51.5 and -50.
		Assert.InRange(group.transform.position.z, -51.5f, -50);
		Assert.All(coins, c => Assert.False(PoolManager.Pools["TrafficPool"].IsSpawned(c)));
		Assert.All(coins, c => Assert.Equal("TrafficPool", c.parent.name));
	}

	[Fact]
	public void AFullPoolHandsTheSpawnToTheNextPrefab () {
		Play("Game", 4, "click Play", "run 0.1");
		// The limit is set after the ride starts. After 6 s, exactly one Car and one Truck are
		// expected.
		PoolManager.Pools["TrafficPool"].limit = 1;
		Do("run 6");
		var names = Active<EnemyCarMover>().Select(c => c.name).ToArray();
		Assert.Equal(new[] { "Car(Clone)", "Truck(Clone)" }, names.OrderBy(n => n));
	}

	[Fact]
	public void ACoinIsCountedRemovedAndSparkles () {
		string ride = Play("Game", 16, "click Play", "run 2.6", "show");
		Assert.Contains("label Coins: 6", ride);
		// n matches split the text into n + 1 pieces, so subtracting 1 counts the coin sounds.
		Assert.Equal(6, ride.Split("sound: play coin").Length - 1);
		Assert.Empty(Active<Rotation>());
		// Each of the six coins is expected to leave one SelfDespawnDelay, and all of them are
		// gone 0.5 s later.
		Assert.Equal(6, Active<SelfDespawnDelay>().Length);
		Do("run 0.5");
		Assert.Empty(Active<SelfDespawnDelay>());
	}

	[Fact]
	public void NitroRaisesTheSpeedForAWheelieUntilReleased () {
		string ride = Play("Game", 5, "click Play", "press Nitro", "run 1.5", "show");
		Assert.Equal(100, Manager.commonSpeed, 3);
		Assert.Equal(1, CarController.Instance.anim["wheeleOn"].time);
		Assert.Contains("sound: play nitro on\nsound: play nitro loop (loop)", ride);
		Assert.Matches(@"label Meters: \d+ RGBA\(1.000, 0.300, 0.300, 1.000\)", ride);
		Assert.Contains("label Wheely: {01.50}", ride);
		Assert.Contains("Nitro Flame", ride);
		var steer = Named("Steer").GetComponent<AccControll>();
		Assert.Equal((8f, 0.08f), (steer.speed, steer.inertia));
		Do("run 13.6");
		Assert.Equal(100, Local.progress[AchievementsManager.Achieves.NitroMan]);
		ride = Do("release Nitro", "run 1", "show");
		Assert.Equal(Manager.bikeSpeed, Manager.commonSpeed);
		Assert.Equal(0, CarController.Instance.anim["wheeleOn"].time, 3);
		Assert.Contains("sound: play nitro shift\nsound: play nitro off", ride);
		Assert.DoesNotContain("Wheely", ride);
		Assert.DoesNotContain("Nitro Flame", ride);
		Assert.InRange(Best(AchievementsManager.LeaderBoards.Wheely), 15090, 15110);
	}

	[Fact]
	public void OptionsAndHelpSwitchWhatTheMenuShows () {
		string screen = Play("Game", 1, "click Options", "show");
		Assert.Contains("button Back", screen);
		Assert.DoesNotContain("button Play", screen);
		Assert.Contains("button Play", Do("click Back", "show"));
		screen = Do("click Help", "show");
		Assert.Contains("label Help Text", screen);
		Assert.DoesNotContain("button Play", screen);
		screen = Do("click Close Help", "show");
		Assert.Contains("button Play", screen);
		Assert.DoesNotContain("Help Text", screen);
	}

	[Fact]
	public void CoinsSpinTheTextureScrollsTheShadowStaysFlatAndTheCameraFollowsTheBike () {
		Play("Game", 16, "click Play", "tilt 0.3", "run 1");
		Assert.Equal(88.5f, Active<Rotation>()[0].transform.rotation.eulerAngles.y, 1);
		Assert.Equal(-2.03f, Named("Road Stripes").GetComponent<Renderer>().material.mainTextureOffset.y, 2);
		Transform shadow = Named("Shadow").transform, bike = Named("Bike").transform;
		Assert.NotEqual(Quaternion.identity, Named("Body").transform.rotation);
		Assert.Equal(0, shadow.rotation.eulerAngles.z, 1);
		Assert.Equal(0.05f, shadow.position.y, 3);
		// The camera rig is expected to sit at half the bike's x.
		Assert.Equal(bike.position.x / 2, Named("Camera Rig").transform.position.x, 1);
	}

	/// <summary>Seed 16: six coins at 2.5 s, then the middle lane's truck at 4.25 s.</summary>
	string Crash () {
		return Play("Game", 16, "click Play", "run 4.3");
	}

	[Fact]
	public void HittingATruckEndsTheRunAndThrowsBikeRiderAndRoad () {
		PlayerPrefs.SetInt("commonCoins", 144);
		Local.progress.Remove(AchievementsManager.Achieves.coinsBaron);
		int trucks = Steps(AchievementsManager.Achieves.incTruckMeet);
		string ride = Crash() + Do("show");
		Assert.Contains("sound: play crash", ride);
		Assert.Contains("sound: play game over", ride);
		Assert.Contains("sequence: play Game Over Sequence", ride);
		Assert.Contains("label Game Over: game over\nlabel Final Coins: coins: 6\nlabel Final Distance: distance: 22", ride);
		Assert.Contains("button Restart", ride);
		// 144 saved before the run plus the 6 coins from Crash makes 150.
		Assert.Equal(150, PlayerPrefs.GetInt("commonCoins", 0));
		Assert.Equal(100, Local.progress[AchievementsManager.Achieves.coinsBaron]);
		Assert.Equal(trucks + 1, Steps(AchievementsManager.Achieves.incTruckMeet));
		Assert.Equal(100, Local.progress[AchievementsManager.Achieves.FirstCrash]);
		Assert.Equal((6L, 22L), (Best(AchievementsManager.LeaderBoards.CoinsProPlay), Best(AchievementsManager.LeaderBoards.Distance)));
		Assert.NotNull(Camera.main.GetComponent<iTween>());
		Assert.Null(Named("Rider").transform.parent);
		// These positions are snapshots. After 0.5 s the bike should have risen more than 4, the
		// head moved more than 10 forward, and the road moved more than 30 back.
		Vector3 bike = Named("Bike").transform.position, head = Named("Head").transform.position, road = Named("road").transform.position;
		int cars = Active<EnemyCarMover>().Length;
		Do("run 0.5");
		Assert.Equal(22, (int)CarController.Instance.meters);
		// Distance and the number of cars are expected to stay frozen after the crash.
		Assert.Equal(cars, Active<EnemyCarMover>().Length);
		Assert.True(Named("Bike").transform.position.y > bike.y + 4);
		Assert.True(Named("Head").transform.position.z > head.z + 10);
		Assert.True(Named("road").transform.position.z < road.z - 30);
		// Putting the bike on a car after the crash must not start a second crash or change the
		// coin total.
		Named("Bike").transform.position = Active<EnemyCarMover>()[0].transform.position;
		Assert.DoesNotContain("crash", Do("run 0.0167"));
		Assert.Equal(150, PlayerPrefs.GetInt("commonCoins", 0));
	}

	[Fact]
	public void TheFlyLabelCountsUntilTheHeadHitsTheRoad () {
		Crash();
		Transform head = Named("Head").transform;
		while (BikerHeadHit.isFlying)
			Do("run 0.0167");
		Assert.InRange(head.position.y, -0.2f, 0.3f);
		string fly = Named("Fly").GetComponent<UILabel>().text;
		Assert.InRange(Best(AchievementsManager.LeaderBoards.FlyOut), 1000, 3000);
		string ouch = Do("run 1");
		Assert.Equal(fly, Named("Fly").GetComponent<UILabel>().text);
		// Five lifts and drops of the head follow the landing. Together with the second after
		// landing, only 3 ouch sounds are expected.
		for (int hit = 0; hit < 5; hit++) {
			head.position = new Vector3(0, 5, head.position.z);
			ouch += Do("run 0.0167");
			head.position = new Vector3(0, 0, head.position.z);
			ouch += Do("run 0.0167");
		}
		Assert.Equal(3, ouch.Split("sound: play ouch").Length - 1);
	}

	[Fact]
	public void PauseEasesTimeToAStopAndBack () {
		Play("Game", 16, "click Play", "run 3.5", "click Pause", "run 0.5");
		// Half a second into the pause, the time scale is expected near 0.5.
		Assert.Equal(0.5f, Time.timeScale, 1);
		string paused = Do("run 0.6", "tilt 0.3", "press Nitro", "run 0.5", "show");
		Assert.Contains("time scale: 0.00\ngrayscale: 2.00", paused);
		Assert.Contains("label Paused: Paused", paused);
		Assert.Contains("sound: pause nothing\nsound: pause bike loop", paused);
		Assert.DoesNotContain("Wheely", paused);
		Assert.Equal(0, Named("Steer").transform.position.x);
		string back = Do("tilt 0", "click Pause", "run 1.1", "show");
		Assert.Contains("sound: play bike loop (loop)", back);
		Assert.Contains("time scale: 1.00", back);
		Assert.Equal(0, Camera.main.GetComponent<GrayscaleEffect>().Power, 1);
		Assert.DoesNotContain("Paused", back);
		// After a second pause has fully stopped time, the camera must not move for 0.5 s.
		Do("run 0.2", "click Pause", "run 1.1");
		Vector3 shaken = Camera.main.transform.position;
		Do("run 0.5");
		Assert.Equal(shaken, Camera.main.transform.position);
	}

	[Fact]
	public void RestartClearsPauseAndReloadsTheMenuWithTheNewTotal () {
		Crash();
		int total = PlayerPrefs.GetInt("commonCoins", 0);
		string menu = Do("click Pause", "run 0.5", "click Restart", "show");
		// Restart must clear the pause before the menu reloads.
		Assert.Equal((false, 1f), (PauseButton.isPaused, Time.timeScale));
		menu = Do("run 0.1", "show");
		Assert.Contains("label Total Coins: " + total + " ", menu);
		Do("click Play");
		Assert.Equal(GameState.gameStateEnum.GAMEPLAY, GameState.Instance.currentState);
	}

	[Fact]
	public void AchievementsAndLeaderboardsListWhatTheRunReported () {
		Crash();
		string lists = Do("click Restart", "run 0.1", "click Achievements", "click Leaderboards");
		Assert.Contains("achievements:\n", lists);
		Assert.Contains("  ACHIEVEMENT_ID_FIRST_CRASH: 100%", lists);
		Assert.Matches("ACHIEVEMENT_ID_TRUCK_MEET: \\d+ steps", lists);
		Assert.Contains("leaderboards:\n", lists);
		Assert.Contains("  LEADERBOARD_ID_DISTANCE: 22", lists);
	}

	[Fact]
	public void CutsceneIgnoresInputWhilePlayingAndTheSlowedSequenceLosesRate () {
		string screen = Play("CutsceneSample", 1, "hold W", "run 1", "show");
		Assert.Contains("gui: W, A, S and D : Move Character.", screen);
		var body = Named("Character").GetComponent<Rigidbody>();
		// Holding W is expected to drive the character at -5 on x.
		Assert.Equal(-5, body.velocity.x, 1);
		screen = Do("let W", "hold D", "run 1.1");
		Assert.Contains("sequence: play Cutscene", screen);
		Vector3 velocity = body.velocity;
		Do("run 2.5");
		// Velocity is unchanged during the cutscene, so the held D has no effect.
		Assert.Equal(velocity, body.velocity);
		Do("run 1.5");
		Assert.True(body.velocity.z > velocity.z);
		Assert.Equal(-4, Named("Slowed Sequence").GetComponent<USSequencer>().PlaybackRate, 1);
		// A single piece means the cutscene did not play again in the next 3 s.
		Assert.Single(Do("run 3").Split("sequence: play Cutscene"));
	}
}
