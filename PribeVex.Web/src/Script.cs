using System;

namespace PribeVex.Web
{
	/// <summary>Script class.</summary>
	public class Script
	{
		private string _sSource;
		private string _sSrc;
		private string _sType;
		private string _sLanguage;
		private string _sDefer;
		private string _sCharset;

		/// <summary>
		/// Contructs all Script attributes.
		/// </summary>
		public Script()
		{
			// The constructors use the property setters, so every value except Source is trimmed
			// and escaped, and a null argument throws.
			Source = "";
			Src = "";
			Type = "";
			Language = "";
			Defer = "";
			Charset = "";
		}

		/// <summary>
		/// Constructs Src attribute.
		/// </summary>
		public Script(string sSrc)
		{
			Source = "";
			Src = sSrc;
			Type = "";
			Language = "";
			Defer = "";
			Charset = "";
		}

		/// <summary>
		/// Constructs Src and Type attributes.
		/// </summary>
		public Script(string sSrc, string sType)
		{
			Source = "";
			Src = sSrc;
			Type = sType;
			Language = "";
			Defer = "";
			Charset = "";
		}

		/// <summary>
		/// Constructs Src, Type and Defer attributes.
		/// </summary>
		public Script(string sSrc, string sType, string sDefer)
		{
			Source = "";
			Src = sSrc;
			Type = sType;
			Language = "";
			Defer = sDefer;
			Charset = "";
		}

		/// <summary>
		/// Contructs all Script attributes.
		/// </summary>
		public Script(string sSrc, string sType, string sDefer, string sCharset, string sLanguage, string sSource)
		{
			Source = sSource;
			Src = sSrc;
			Type = sType;
			Language = sLanguage;
			Defer = sDefer;
			Charset = sCharset;
		}

		/// <summary>
		/// The Source attribute for Script tag.
		/// </summary>
		public string Source { get { return _sSource; } set { _sSource = value; } }

		/// <summary>
		/// The Src attribute for Script tag.
		/// </summary>
		public string Src { get { return _sSrc; } set { _sSrc = Util.ClearString(value); } }

		/// <summary>
		/// The Type attribute for Script tag.
		/// </summary>
		public string Type { get { return _sType; } set { _sType = Util.ClearString(value); } }
		
		/// <summary>
		/// The Language attribute for Script tag.
		/// </summary>
		public string Language { get { return _sLanguage; } set { _sLanguage = Util.ClearString(value); } }

		/// <summary>
		/// The Defer attribute for Script tag.
		/// </summary>
		public string Defer { get { return _sDefer; } set { _sDefer = Util.ClearString(value); } }
		
		/// <summary>
		/// The Charset attribute for Script tag.
		/// </summary>
		public string Charset { get { return _sCharset; } set { _sCharset = Util.ClearString(value); } }

		/// <summary>Gets the HTML Script tag.</summary>
		public string GetTag()
		{
			string sTag = "";
			sTag = "\n<SCRIPT";

			if (Src.Length > 0)
				sTag += " SRC=\"" + Src + "\"";
			if (Type.Length > 0)
				sTag += " TYPE=\"" + Type + "\"";
			if (Language.Length > 0)
				sTag += " LANGUAGE=\"" + Language + "\"";
			if (Defer.Length > 0)
				sTag += " DEFER=\"" + Defer + "\"";
			if (Charset.Length > 0)
				sTag += " CHARSET=\"" + Charset + "\"";

			sTag +=">";

			// The body is wrapped in newlines only when it is present; otherwise the tag is
			// written as an empty pair.
			if (Source.Length > 0)
				sTag += "\n" + Source + "\n";

			sTag += "</SCRIPT>\n";

			return sTag;
		}
	}
}
