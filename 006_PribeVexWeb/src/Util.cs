using System;

namespace PribeVex.Web
{
	/// <summary>Utility class.</summary>
	public class Util
	{
		/// <summary>Clear input string and avoid server html injections.</summary>
		public static string ClearString(string sOldValue)
		{
			// A null input throws. Only the angle brackets are replaced, and the value is also
			// trimmed, so " a<b " becomes "a&lt;b".
			return	sOldValue.Trim().Replace("<", "&lt;").Replace(">", "&gt;");
		}
	}
}
