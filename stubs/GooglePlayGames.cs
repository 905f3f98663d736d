// Stand-in for Google Play Games (GooglePlayGames), a sign-in service: a plain stand-in that keeps
// achievement steps in the engine's local social record.
using System;
using UnityEngine;

namespace GooglePlayGames {
	public class PlayGamesPlatform : UnityEngine.SocialPlatforms.Local {
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
		public static bool DebugLogEnabled;

		public static void Activate () { Social.Active = Instance; }

		public void IncrementAchievement (string id, int steps, Action<bool> callback) {
			Increment(id, steps);
			callback(true);
		}
	}
}
