// Stand-in for the Google Play Games achievement record: an achievement id and how far it has got.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesAchievement : IAchievement
	{
		public PlayGamesAchievement(string id, double percentCompleted)
		{
			this.id = id;
			this.percentCompleted = percentCompleted;
		}

		public string id { get; private set; }
		public double percentCompleted { get; internal set; }
		public bool completed { get { return percentCompleted >= 100.0; } }
	}
}
