// Stand-in for Google Play Games' PlayGamesPlatform: a local sign-in that keeps what the game reports, no network.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform {

		static PlayGamesPlatform instance = new PlayGamesPlatform();
		LocalUser user = new LocalUser();
		Dictionary<string, double> achievements = new Dictionary<string, double>();
		Dictionary<string, long> scores = new Dictionary<string, long>();

		public static bool DebugLogEnabled { get; set; }
		public ILocalUser localUser { get { return user; } }

		public static PlayGamesPlatform Activate() {
			Social.Active = instance;
			return instance;
		}

		/// <summary>
		/// Succeeds at once and every time, with no sign-in dialog or network, unlike Play Games.
		/// </summary>
		public void Authenticate(Action<bool> callback, bool silent) {
			user.authenticated = true;
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			if (user.authenticated)
				achievements[achievementID] = progress;
			callback(user.authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (user.authenticated)
				scores[board] = score;
			callback(user.authenticated);
		}

		public void ShowAchievementsUI() {
			foreach (var a in achievements)
				Console.WriteLine("achievement " + a.Key + ": " + a.Value);
		}

		public void ShowLeaderboardUI() {
			foreach (var s in scores)
				Console.WriteLine("leaderboard " + s.Key + ": " + s.Value);
		}

		class LocalUser : ILocalUser {
			public bool authenticated { get; set; }
		}
	}
}
