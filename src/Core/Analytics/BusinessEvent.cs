/*
 * Immutable purchase record: item, a numeric price plus its display string, currency, screen, and
 * an optional receipt and signature that default to null. AppsFlyer reads the numeric Price; the
 * editor provider logs PriceString.
 */
namespace Zaltanix.Core.Analytics
{
	public class BusinessEvent : IEvent
	{
		public readonly string ItemType;
		public readonly string ItemId;
		public readonly float Price;
		public readonly string PriceString;
		public readonly string Currency;
		public readonly string Screen;
		public readonly string Receipt;
		public readonly string Signature;

		public BusinessEvent (string itemType, string itemId, float price, string priceString, string currency,
			string screen,
			string receipt = null, string signature = null)
		{
			ItemType = itemType;
			ItemId = itemId;
			Price = price;
			PriceString = priceString;
			Currency = currency;
			Screen = screen;
			Receipt = receipt;
			Signature = signature;
		}
	}
}
