namespace Zaltanix.Core.Analytics
{
	public interface IAnalyticsProvider
	{
		void Initialize ();
		void SetUserId (string userId);
		void SetCurrencyCode (string currencyCode);
		void Pause ();
		void Resume ();

		/// <summary>
		/// Tells whether the provider took the event.
		/// </summary>
		bool SendEvent (IEvent analyticsEvent);
	}
}
