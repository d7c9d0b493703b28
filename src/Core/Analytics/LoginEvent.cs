/*
 * Marker event with no data; its type alone selects af_login.
 */
namespace Zaltanix.Core.Analytics
{
	public class LoginEvent : IEvent
	{
	}
}
