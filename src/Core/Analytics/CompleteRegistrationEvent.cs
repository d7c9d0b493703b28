/*
 * Marker event with no data; its type alone selects af_complete_registration.
 */
namespace Zaltanix.Core.Analytics
{
	public class CompleteRegistrationEvent : IEvent
	{
	}
}
