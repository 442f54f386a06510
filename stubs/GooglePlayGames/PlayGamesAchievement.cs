// Stand-in for the Google Play Games achievement record: an unlocked achievement.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesAchievement : IAchievement
	{
		public PlayGamesAchievement(string id) { this.id = id; }

		public string id { get; private set; }
		public bool completed { get { return true; } }
	}
}
