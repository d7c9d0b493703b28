/*
 * Named event with optional parameters, categories and value, each null when omitted. AppsFlyer
 * sends only the name and parameters; the editor provider logs all four.
 */
using System.Collections.Generic;

namespace Zaltanix.Core.Analytics
{
	public class DesignEvent : IEvent
	{
		public readonly string Name;
		public readonly IDictionary<string, string> Parameters;
		public readonly IList<string> Categories;
		public readonly float? Value;

		public DesignEvent (string name, IDictionary<string, string> parameters = null,
			IList<string> categories = null,
			float? value = null)
		{
			Name = name;
			Parameters = parameters;
			Categories = categories;
			Value = value;
		}
	}
}
