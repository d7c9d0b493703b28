/*
 * Immutable event holding one description, sent by AppsFlyer as af_description of af_invite.
 */
namespace Zaltanix.Core.Analytics
{
	public class SocialInviteEvent : IEvent
	{
		public readonly string description;

		public SocialInviteEvent (string newDescription)
		{
			description = newDescription;
		}
	}
}
