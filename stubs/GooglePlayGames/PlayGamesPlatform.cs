// Stand-in for the Google Play Games sign-in and leaderboard service: sign-in succeeds; best scores per board and achievements are kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static PlayGamesPlatform s_instance;
		public static PlayGamesPlatform Instance
		{
			get { return s_instance ?? (s_instance = new PlayGamesPlatform()); }
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		// board id -> best score, and achievements, each in the order first reported
		readonly List<string> m_boards = new List<string>();
		readonly Dictionary<string, long> m_scores = new Dictionary<string, long>();
		readonly List<PlayGamesAchievement> m_achievements = new List<PlayGamesAchievement>();
		bool m_authenticated;

		// the local player
		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return m_authenticated; } }
		public void Authenticate(Action<bool> callback)
		{
			m_authenticated = true;
			Debug.Log("signed in");
			if (callback != null) callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = m_authenticated && !string.IsNullOrEmpty(board);
			if (ok)
			{
				long best;
				if (!m_scores.TryGetValue(board, out best)) { m_boards.Add(board); m_scores[board] = score; }
				else if (score > best) { m_scores[board] = score; }
				Debug.Log("score " + score + " -> " + board);
			}
			if (callback != null) callback(ok);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = m_authenticated && !string.IsNullOrEmpty(achievementID);
			if (ok)
			{
				var a = m_achievements.Find(x => x.id == achievementID);
				if (a == null) { a = new PlayGamesAchievement(achievementID, 0.0); m_achievements.Add(a); }
				bool was = a.completed;
				a.percentCompleted = Math.Max(a.percentCompleted, Math.Min(progress, 100.0));
				if (a.completed && !was) Debug.Log("achievement unlocked: " + achievementID);
				else if (!a.completed) Debug.Log("achievement " + achievementID + ": " + Pct(a) + "%");
			}
			if (callback != null) callback(ok);
		}

		// Every achievement reported so far (completed or with its percent); none when signed out.
		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			if (callback == null) return;
			callback(m_authenticated ? m_achievements.ConvertAll(a => (IAchievement)a).ToArray() : new IAchievement[0]);
		}

		static string Pct(PlayGamesAchievement a) { return a.percentCompleted.ToString(CultureInfo.InvariantCulture); }

		public void ShowAchievementsUI()
		{
			if (!m_authenticated) return;
			var names = m_achievements.ConvertAll(a => a.completed ? a.id : a.id + " (" + Pct(a) + "%)");
			Debug.Log("achievements: " + (names.Count > 0 ? string.Join(", ", names) : "none"));
		}

		public void ShowLeaderboardUI()
		{
			if (!m_authenticated) return;
			if (m_boards.Count == 0) { Debug.Log("leaderboards: none"); return; }
			foreach (var board in m_boards) ShowLeaderboardUI(board);
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			if (!m_authenticated) return;
			long best;
			Debug.Log("leaderboard " + leaderboardId + ": " + (m_scores.TryGetValue(leaderboardId ?? "", out best) ? best.ToString() : "no score"));
		}
	}
}
