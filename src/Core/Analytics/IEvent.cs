namespace Zaltanix.Core.Analytics
{
	/// <summary>
	/// Marks an event that an analytics provider can be asked to send.
	/// </summary>
	public interface IEvent
	{
	}
}
