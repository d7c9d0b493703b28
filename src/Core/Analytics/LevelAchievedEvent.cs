/*
 * Immutable level and score; score defaults to 0 when the caller omits it.
 */
namespace Zaltanix.Core.Analytics
{
	public class LevelAchievedEvent : IEvent
	{
		public readonly int level;
		public readonly int score;

		public LevelAchievedEvent (int newLevel, int newScore = 0)
		{
			level = newLevel;
			score = newScore;
		}
	}
}
