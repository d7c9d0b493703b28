/*
 * Named error with a severity and a message; unlike the other two fields, Message can be
 * reassigned. The editor provider logs name and message and ignores Severity.
 */
namespace Zaltanix.Core.Analytics
{
	public class ErrorEvent : IEvent
	{
		public enum ESeverity
		{
			Info,
			Warning,
			Error,
			Critical,
			Debug,
		}

		public readonly string Name;
		public readonly ESeverity Severity;
		public string Message;
		
		public ErrorEvent (string name, ESeverity severity, string message)
		{
			Name = name;
			Severity = severity;
			Message = message;
		}
	}
}
