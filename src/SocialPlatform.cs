/*
 * Static wrapper over Unity's Social API, backed by Google Play Games. ActivatePlatform must run
 * before AuthenticateUser, which does nothing until activated. After a successful sign-in, the
 * achievement states are fetched into a shared table, and ReportProgress uses it to skip
 * achievements already completed. Report and UI calls return silently when the user is not signed
 * in or, where they take an id, when that id is null or empty. The id constants are mapped to
 * display names.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

public class SocialPlatform
{
	public static bool activated
	{
		// Set by ActivatePlatform and never cleared, so activation happens once per process.
		get{ return s_activated; }
	}
	public static bool authenticated
	{
		// Read live from Social.localUser rather than cached, so it reflects the current sign-in
		// state.
		get{ return Social.localUser.authenticated; }
	}

	public static void ActivatePlatform()
	{
		// The guard makes repeated calls harmless. PlayGamesPlatform.Activate makes Play Games the
		// implementation behind Social.
		if (s_activated) { return; }
		s_activated = true;

		GooglePlayGames.PlayGamesPlatform.Activate();
	}
	public static void AuthenticateUser(System.Action<bool> callback = null)
	{
		// Returns without invoking callback when not activated or already signed in, so callers
		// cannot rely on the callback always firing.
		if (!s_activated) { return; }
		if (Social.localUser.authenticated) { return; }

		// Clears cached achievement states before a new sign-in, so entries from an earlier
		// session are not kept.
		s_achievementTable.Clear();
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				// Loaded asynchronously after the callback below may already have run. Until it
				// completes, the table is empty and ReportProgress will send reports even for
				// completed achievements.
				Social.LoadAchievements((IAchievement[] achievements) => {
					for (int i=0; i<achievements.Length; ++i) {
						var id = achievements[i].id;
						var completed = achievements[i].completed;

						// Indexer assignment, so a duplicate id overwrites instead of throwing.
						s_achievementTable[id] = completed;
					}
				});
			}
			if (callback != null) {
				callback(success);
			}
		});
	}

	// definitions
	public const string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER";
	public const string LEADERBOARD_ID_BEST_BOMB = "LEADERBOARD_ID_BEST_BOMB_PLACEHOLDER";
	public const string LEADERBOARD_ID_BEST_SCORE = "LEADERBOARD_ID_BEST_SCORE_PLACEHOLDER";
	public const string LEADERBOARD_ID_TOTAL_BOMB = "LEADERBOARD_ID_TOTAL_BOMB_PLACEHOLDER";
	public const string LEADERBOARD_ID_TOTAL_TIME = "LEADERBOARD_ID_TOTAL_TIME_PLACEHOLDER";
	/// <summary>
	/// Returns an empty string for a null or empty id, and "Unknown" for any id not among the
	/// constants above.
	/// </summary>
	static private string GetLeaderboardName(string id)
	{
		if (id == null || id.Length < 1) { return ""; }

		if (id == LEADERBOARD_ID) { return "Leaderboard"; }
		if (id == LEADERBOARD_ID_BEST_BOMB) { return "Best Bomb"; }
		if (id == LEADERBOARD_ID_BEST_SCORE) { return "Best Score"; }
		if (id == LEADERBOARD_ID_TOTAL_BOMB) { return "Total Bomb"; }
		if (id == LEADERBOARD_ID_TOTAL_TIME) { return "Total Time"; }

		return "Unknown";
	}

	public const string ACHIEVEMENT_ID_GET_FOOD_1 = "ACHIEVEMENT_ID_GET_FOOD_1_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_GET_FOOD_5 = "ACHIEVEMENT_ID_GET_FOOD_5_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_GET_FOOD_10 = "ACHIEVEMENT_ID_GET_FOOD_10_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_AVOID_BOMB_10 = "ACHIEVEMENT_ID_AVOID_BOMB_10_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_AVOID_BOMB_50 = "ACHIEVEMENT_ID_AVOID_BOMB_50_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_AVOID_BOMB_100 = "ACHIEVEMENT_ID_AVOID_BOMB_100_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_SCORE_POINT_10 = "ACHIEVEMENT_ID_SCORE_POINT_10_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_SCORE_POINT_50 = "ACHIEVEMENT_ID_SCORE_POINT_50_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_SCORE_POINT_100 = "ACHIEVEMENT_ID_SCORE_POINT_100_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_SCORE_POINT_300 = "ACHIEVEMENT_ID_SCORE_POINT_300_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_SCORE_POINT_500 = "ACHIEVEMENT_ID_SCORE_POINT_500_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_SCORE_POINT_1000 = "ACHIEVEMENT_ID_SCORE_POINT_1000_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_TOTAL_FOOD_50 = "ACHIEVEMENT_ID_TOTAL_FOOD_50_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_TOTAL_FOOD_100 = "ACHIEVEMENT_ID_TOTAL_FOOD_100_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_TOTAL_BOMB_500 = "ACHIEVEMENT_ID_TOTAL_BOMB_500_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_TOTAL_BOMB_1000 = "ACHIEVEMENT_ID_TOTAL_BOMB_1000_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_SHARE_YOUR_SCORE = "ACHIEVEMENT_ID_SHARE_YOUR_SCORE_PLACEHOLDER";
	public const string ACHIEVEMENT_ID_REVIEW_THIS_GAME = "ACHIEVEMENT_ID_REVIEW_THIS_GAME_PLACEHOLDER";
	/// <summary>
	/// Same lookup as GetLeaderboardName, over the achievement ids.
	/// </summary>
	static private string GetAchievementName(string id)
	{
		if (id == null || id.Length < 1) { return ""; }

		if (id == ACHIEVEMENT_ID_GET_FOOD_1) { return "Get Food 1"; }
		if (id == ACHIEVEMENT_ID_GET_FOOD_5) { return "Get Food 5"; }
		if (id == ACHIEVEMENT_ID_GET_FOOD_10) { return "Get Food 10"; }
		if (id == ACHIEVEMENT_ID_AVOID_BOMB_10) { return "Avoid Bomb 10"; }
		if (id == ACHIEVEMENT_ID_AVOID_BOMB_50) { return "Avoid Bomb 50"; }
		if (id == ACHIEVEMENT_ID_AVOID_BOMB_100) { return "Avoid Bomb 100"; }
		if (id == ACHIEVEMENT_ID_SCORE_POINT_10) { return "Score Point 10"; }
		if (id == ACHIEVEMENT_ID_SCORE_POINT_50) { return "Score Point 50"; }
		if (id == ACHIEVEMENT_ID_SCORE_POINT_100) { return "Score Point 100"; }
		if (id == ACHIEVEMENT_ID_SCORE_POINT_300) { return "Score Point 300"; }
		if (id == ACHIEVEMENT_ID_SCORE_POINT_500) { return "Score Point 500"; }
		if (id == ACHIEVEMENT_ID_SCORE_POINT_1000) { return "Score Point 1000"; }
		if (id == ACHIEVEMENT_ID_TOTAL_FOOD_50) { return "Total Food 50"; }
		if (id == ACHIEVEMENT_ID_TOTAL_FOOD_100) { return "Total Food 100"; }
		if (id == ACHIEVEMENT_ID_TOTAL_BOMB_500) { return "Total Bomb 500"; }
		if (id == ACHIEVEMENT_ID_TOTAL_BOMB_1000) { return "Total Bomb 1000"; }
		if (id == ACHIEVEMENT_ID_SHARE_YOUR_SCORE) { return "Share Your Score"; }
		if (id == ACHIEVEMENT_ID_REVIEW_THIS_GAME) { return "Review This Game"; }

		return "Unknown";
	}

	static public void ReportScore(long score)
	{
		// Reports to the default LEADERBOARD_ID board.
		ReportScore(LEADERBOARD_ID, score);
	}
	static public void ReportScore(string id, long score)
	{
		if (!Social.localUser.authenticated) { return; }
		if (id == null || id.Length < 1) { return; }

		// The result is discarded, so a failed submission is not retried.
		Social.ReportScore(score, id, (bool success) => {});
	}
	static public void ReportProgress(string id)
	{
		if (!Social.localUser.authenticated) { return; }
		if (id == null || id.Length < 1) { return; }
		// Skips the call for achievements recorded as completed. Ids absent from the table are
		// reported.
		if (s_achievementTable.ContainsKey(id) && s_achievementTable[id]) { return; }

		// Always reports 100 percent, unlocking outright. The table is marked only on success, so
		// a failed report can be repeated by a later call.
		Social.ReportProgress(id, 100.0, (bool success) => {
			if (success) {
				s_achievementTable[id] = true;
			}
		});
	}

	static public void ShowLeaderboard()
	{
		ShowLeaderboard(LEADERBOARD_ID);
	}
	static public void ShowLeaderboard(string id)
	{
		if (!Social.localUser.authenticated) { return; }
		if (id == null || id.Length < 1) { return; }

		// Goes through the Play Games instance to open one board by id, which
		// Social.ShowLeaderboardUI cannot do.
		GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(id);
	}
	static public void ShowLeaderboards()
	{
		if (!Social.localUser.authenticated) { return; }

		// Shows the platform's list of all leaderboards.
		Social.ShowLeaderboardUI();
	}
	static public void ShowAchievements()
	{
		if (!Social.localUser.authenticated) { return; }

		Social.ShowAchievementsUI();
	}

	// statements
	static private bool s_activated = false;
	/// <summary>
	/// Maps achievement id to its completed flag. It is filled by the AuthenticateUser and
	/// ReportProgress callbacks.
	/// </summary>
	static Dictionary<string,bool> s_achievementTable = new Dictionary<string,bool>();
}
