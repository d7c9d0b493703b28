/*
 * Immutable event holding one description, sent by AppsFlyer as af_description of af_share.
 */
namespace Zaltanix.Core.Analytics
{
	public class SocialShareEvent : IEvent
	{
		public readonly string description;

		public SocialShareEvent (string newDescription)
		{
			description = newDescription;
		}
	}
}
