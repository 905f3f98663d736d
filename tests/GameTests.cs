using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>Starts the scene as the player does, runs the commands and returns what was printed.</summary>
	static string Play (string scene, params string[] commands) {
		var output = new StringWriter();
		Console.SetOut(output);
		Program.Start(scene);
		foreach (var command in commands)
			Program.Do(command);
		return output.ToString();
	}

	[Fact]
	public void MenuShowsSavedCoinsMusicBannerAndLight () {
		PlayerPrefs.SetInt("commonCoins", 42);
		string screen = Play("Game", "show");
		Assert.Contains("sound: play menu theme (loop)", screen);
		Assert.Contains("camera: Menu Camera", screen);
		Assert.Contains("label Total Coins: 42 ", screen);
		Assert.Contains("ad banner: SmartBanner at Bottom (ios-banner-unit)", screen);
		Assert.Contains("ambient light: RGBA(0.600, 0.600, 0.700, 1.000)", screen);
	}
}
