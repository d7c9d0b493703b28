using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Zaltanix.Core.Game.Utils.ExtensionMethods
{
	public static class StringExtensions
	{
		private static readonly Regex _wordBreak = new Regex(@"[\s_]+|(?<=[a-z])(?=[A-Z])");

		/// <summary>
		/// Splits the words at spaces, underscores and lower-to-upper case changes, and joins them
		/// lower case with dashes: "LevelUp" and "level_up" both give "level-up".
		/// </summary>
		public static string ToDashSeparated (this string text)
		{
			return _wordBreak.Replace(text, "-").ToLowerInvariant();
		}

		public static string ToReadableString (this IEnumerable<string> items, string separator)
		{
			return string.Join(separator, items);
		}
	}
}
