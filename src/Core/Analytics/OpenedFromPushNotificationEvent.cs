/*
 * Marker event with no data; AppsFlyer sends it with empty parameters.
 */
namespace Zaltanix.Core.Analytics
{
	public class OpenedFromPushNotificationEvent : IEvent
	{
	}
}
