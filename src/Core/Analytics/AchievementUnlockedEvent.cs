/*
 * Immutable event holding one description string, sent by AppsFlyer as af_description.
 */
namespace Zaltanix.Core.Analytics
{
	public class AchievementUnlockedEvent : IEvent
	{
		public readonly string description;

		public AchievementUnlockedEvent (string newDescription)
		{
			description = newDescription;
		}
	}
}
