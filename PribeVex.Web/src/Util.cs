using System;

namespace PribeVex.Web
{
	/// <summary>Utility class.</summary>
	public class Util
	{
		/// <summary>Clear input string and avoid server html injections.</summary>
		public static string ClearString(string sOldValue)
		{
			// A null input throws. The angle brackets and double quotes are replaced, so a value
			// cannot leave its double-quoted attribute, and the value is also trimmed, so " a<b "
			// becomes "a&lt;b".
			return	sOldValue.Trim().Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
		}
	}
}
