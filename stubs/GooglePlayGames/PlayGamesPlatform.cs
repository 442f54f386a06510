// Stand-in for the Google Play Games sign-in and leaderboard service: sign-in succeeds; best scores per board and unlocked achievements are kept in memory.
using System;
using System.Collections.Generic;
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

		// board id -> best score, in the order first reported; unlocked achievement ids
		readonly Dictionary<string, long> m_scores = new Dictionary<string, long>();
		readonly List<string> m_unlocked = new List<string>();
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

		// Refused when signed out or without an id, as the service would.
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = m_authenticated && !string.IsNullOrEmpty(board);
			if (ok) {
				long best;
				if (!m_scores.TryGetValue(board, out best) || score > best) m_scores[board] = score;
				Debug.Log("score " + score + " -> " + board);
			}
			if (callback != null) callback(ok);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = m_authenticated && !string.IsNullOrEmpty(achievementID);
			if (ok && progress >= 100.0 && !m_unlocked.Contains(achievementID)) {
				m_unlocked.Add(achievementID);
				Debug.Log("achievement unlocked: " + achievementID);
			}
			if (callback != null) callback(ok);
		}

		public void LoadAchievements(Action<IAchievement[]> callback)
		{
			var list = m_authenticated ? m_unlocked : new List<string>();
			callback(list.ConvertAll(id => (IAchievement)new PlayGamesAchievement(id)).ToArray());
		}

		public void ShowAchievementsUI()
		{
			if (m_authenticated) Debug.Log("achievements: " + (m_unlocked.Count > 0 ? string.Join(", ", m_unlocked) : "none"));
		}

		public void ShowLeaderboardUI()
		{
			if (!m_authenticated) return;
			foreach (string board in m_scores.Keys) ShowLeaderboardUI(board);
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			if (!m_authenticated) return;
			long best;
			Debug.Log("leaderboard " + leaderboardId + ": " + (m_scores.TryGetValue(leaderboardId, out best) ? best.ToString() : "no score"));
		}
	}
}
