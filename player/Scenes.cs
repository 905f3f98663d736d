// The scenes, built in code from the project's classes (there are no engine scene files here).
using System.Collections.Generic;
using UnityEngine;

public static class Scenes {
	static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
		var o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	static GameObject Off (GameObject o) {
		o.SetActive(false);
		return o;
	}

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

	public static void Game () {
		var menuCamera = Camera("Menu Camera", true);
		var menuGui = Camera("Menu GUI Camera", false).gameObject;

		var sfx = Make("SFX").AddComponent<SFXManager>();
		sfx.bikeLoop = new AudioClip("bike loop");
		sfx.nitroOn = new AudioClip("nitro on");
		sfx.nitroOff = new AudioClip("nitro off");
		sfx.nitroOff_shift = new AudioClip("nitro shift");
		sfx.nitroLoop = new AudioClip("nitro loop");
		sfx.startGame = new AudioClip("start");
		sfx.endGame = new AudioClip("game over");
		sfx.MenuSoundTheme = new AudioClip("menu theme");
		sfx.Music = Source(sfx.gameObject);
		sfx.bikeAdditional = Source(sfx.gameObject);
		sfx.motorSource = Source(sfx.gameObject, sfx.bikeLoop);
		sfx.motorSource.loop = true;

		Make("Ambient Light").AddComponent<AmbientLightAdjuster>().ambientLightColor = new Color(0.6f, 0.6f, 0.7f);
		var ads = Make("Admob").AddComponent<AdmobPlugin>();
		ads.androidID = "android-banner-unit";
		ads.iosID = "ios-banner-unit";

		var manager = Make("Player Car Manager").AddComponent<PlayerCarManager>();
		manager.commonSpeed = 50;
		manager.speedUps = new List<PlayerCarManager.SpeedUp>();
		manager.menuCommonCoins = Label("Total Coins", menuGui);

		var state = Make("Game State").AddComponent<GameState>();
		state.menuCamera = menuCamera;
		state.menuGUICamera = menuGui.GetComponent<Camera>();
		state.startGameSequences = new List<USSequencer>();

		var mainMenu = Make("Main Menu", menuGui.transform);
		var mainPanel = mainMenu.AddComponent<UIPanel>();
		Button("Play", mainMenu).AddComponent<ChangeGameState>().StateToChange = GameState.gameStateEnum.GAMEPLAY;
		Button("Achievements", mainMenu).AddComponent<AchievementsButton>();
		Button("Leaderboards", mainMenu).AddComponent<LeaderboardsButton>();
	}

	public static void CutsceneSample () {
	}
}
