/*
 * Converts between comma-separated strings and string sequences, dropping empty elements in both
 * directions.
 */
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.family.businessobjects.common
{
	public static class CommaSeparated
	{
		public static IEnumerable<string> SplitFromString(this string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				return new string[0];
			}
			// Empty pieces are dropped but spaces are kept: "a,,b" gives a and b, and "a, b" gives
			// "a" and " b".
			return s.Split(',').Where(e => !string.IsNullOrEmpty(e));
		}

		public static string JoinFromArray(this IEnumerable<string> elements)
		{
			if (elements == null)
			{
				return string.Empty;
			}
			// Commas inside elements become spaces so that a later split keeps them whole:
			// ["a,b","c"] gives "a b,c".
			return string.Join(",", elements.Where(e => !string.IsNullOrEmpty(e)).Select(e => e.Replace(',', ' ')).ToArray());
		}
	}
}
