/*
 * Immutable record of a resource amount added or subtracted, with the item and resource type
 * involved. AppsFlyer reports only subtractions of premium resources; the editor provider logs
 * both directions with a sign.
 */
using System.Text.RegularExpressions;

namespace Zaltanix.Core.Analytics
{
	public class ResourceEvent : IEvent
	{
		public readonly EType OperationType;
		public readonly string ItemType;
		public readonly string ItemId;
		public readonly int ResourceAmount;
		public readonly string ResourceType;
		
		public enum EType
		{
			Addition,
			Substraction
		}

		public ResourceEvent (EType eType, string itemType, string itemId, int resourceAmount, string resourceType)
		{
			OperationType = eType;
			ItemType = itemType;
			ItemId = itemId;
			ResourceAmount = resourceAmount;
			ResourceType = resourceType;
		}
		
		private static readonly Regex _regex = new Regex(@"[a-zA-Z]");
	}
}
