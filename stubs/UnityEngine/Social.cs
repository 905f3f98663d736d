// Stand-in for the Unity engine's social API (UnityEngine.Social) with its local platform, the one
// Unity uses off mobile: the local user signs in, reports are kept in one record, the UIs print it.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms {
	public class Local {
		public static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		public static readonly Dictionary<string, int> steps = new Dictionary<string, int>();
		public static readonly Dictionary<string, long> best = new Dictionary<string, long>();

		public bool authenticated { get; private set; }
		public Local localUser { get { return this; } }

		public void Authenticate (Action<bool> callback) {
			authenticated = true;
			callback(true);
		}

		public void ReportProgress (string id, double value, Action<bool> callback) {
			progress[id] = value;
			callback(true);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			if (!best.TryGetValue(board, out long old) || score > old)
				best[board] = score;
			callback(true);
		}

		protected void Increment (string id, int n) { steps[id] = steps.GetValueOrDefault(id) + n; }

		public void ShowAchievementsUI () {
			Console.WriteLine("achievements:");
			foreach (var p in progress)
				Console.WriteLine("  " + p.Key + ": " + p.Value + "%");
			foreach (var s in steps)
				Console.WriteLine("  " + s.Key + ": " + s.Value + " steps");
		}

		public void ShowLeaderboardUI () {
			Console.WriteLine("leaderboards:");
			foreach (var b in best)
				Console.WriteLine("  " + b.Key + ": " + b.Value);
		}
	}
}

namespace UnityEngine {
	public static class Social {
		/// <summary>
		/// Here this is a plain field of the concrete Local type, where Unity's Social.Active is a
		/// property typed ISocialPlatform.
		/// </summary>
		public static SocialPlatforms.Local Active = new SocialPlatforms.Local();
		public static SocialPlatforms.Local localUser { get { return Active.localUser; } }
		public static void ReportProgress (string id, double progress, Action<bool> callback) { Active.ReportProgress(id, progress, callback); }
		public static void ReportScore (long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI () { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI () { Active.ShowLeaderboardUI(); }
	}
}
