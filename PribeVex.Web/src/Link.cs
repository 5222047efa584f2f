using System;

namespace PribeVex.Web
{
	/// <summary>Link class.</summary>
	public class Link
	{
		private string _sCharset;
		private string _sHref;
		private string _sHrefLang;
		private string _sType;
		private string _sRel;
		private string _sRev;
		private string _sMedia;
		private string _sTitle;
		private string _sTarget;
		private string _sLang;
		private string _sDir;

		/// <summary>
		/// Contructs all link attributes.
		/// </summary>
		public Link()
		{
			_sCharset = "";
			_sHref = "";
			_sHrefLang = "";
			_sType = "";
			_sRel = "";
			_sRev = "";
			_sMedia = "";
			_sTitle = "";
			_sTarget = "";
			_sLang = "";
			_sDir = "";
		}

		/// <summary>
		/// Contructs href and type attributes.
		/// </summary>
		public Link(string sHref, string sType)
		{
			_sCharset = "";
			_sHref = sHref;
			_sHrefLang = "";
			_sType = sType;
			_sRel = "";
			_sRev = "";
			_sMedia = "";
			_sTitle = "";
			_sTarget = "";
			_sLang = "";
			_sDir = "";
		}

		/// <summary>
		/// Contructs href, type, rel attributes.
		/// </summary>
		public Link(string sHref, string sType, string sRel)
		{
			_sCharset = "";
			_sHref = sHref;
			_sHrefLang = "";
			_sType = sType;
			_sRel = sRel;
			_sRev = "";
			_sMedia = "";
			_sTitle = "";
			_sTarget = "";
			_sLang = "";
			_sDir = "";
		}

		/// <summary>
		/// Contructs href, type, rel, media attributes.
		/// </summary>
		public Link(string sHref, string sType, string sRel, string sMedia)
		{
			_sCharset = "";
			_sHref = sHref;
			_sHrefLang = "";
			_sType = sType;
			_sRel = sRel;
			_sRev = "";
			_sMedia = sMedia;
			_sTitle = "";
			_sTarget = "";
			_sLang = "";
			_sDir = "";
		}

		/// <summary>
		/// Contructs href, type, rel, media, hrefLang attributes.
		/// </summary>
		public Link(string sHref, string sType, string sRel, string sMedia, string sHrefLang)
		{
			_sCharset = "";
			_sHref = sHref;
			_sHrefLang = sHrefLang;
			_sType = sType;
			_sRel = sRel;
			_sRev = "";
			_sMedia = sMedia;
			_sTitle = "";
			_sTarget = "";
			_sLang = "";
			_sDir = "";
		}

		/// <summary>
		/// Contructs href, type, rel, media, hrefLang, lang attributes.
		/// </summary>
		public Link(string sHref, string sType, string sRel, string sMedia, string sHrefLang, string sLang)
		{
			_sCharset = "";
			_sHref = sHref;
			_sHrefLang = sHrefLang;
			_sType = sType;
			_sRel = sRel;
			_sRev = "";
			_sMedia = sMedia;
			_sTitle = "";
			_sTarget = "";
			_sLang = sLang;
			_sDir = "";
		}

		/// <summary>
		/// Contructs all link attributes.
		/// </summary>
		public Link(string sHref, string sType, string sRel, string sMedia, string sHrefLang, string sLang, string sCharSet, string sRev, string sTitle, string sTarget, string sDir)
		{
			_sCharset = sCharSet;
			_sHref = sHref;
			_sHrefLang = sHrefLang;
			_sType = sType;
			_sRel = sRel;
			_sRev = sRev;
			_sMedia = sMedia;
			_sTitle = sTitle;
			_sTarget = sTarget;
			_sLang = sLang;
			_sDir = sDir;
		}

		/// <summary>
		/// The CharSet tag field.
		/// </summary>
		public string Charset { get { return _sCharset; } set { _sCharset = Util.ClearString(value); } }

		/// <summary>
		/// The Href tag field.
		/// </summary>
		public string Href { get { return _sHref; } set { _sHref = Util.ClearString(value); } }

		/// <summary>
		/// The HrefLang tag field.
		/// </summary>
		public string HrefLang { get { return _sHrefLang; } set { _sHrefLang = Util.ClearString(value); } }
		
		/// <summary>
		/// The Type tag field.
		/// </summary>
		public string Type { get { return _sType; } set { _sType = Util.ClearString(value); } }

		/// <summary>
		/// The Rel tag field.
		/// </summary>
		public string Rel { get { return _sRel; } set { _sRel = Util.ClearString(value); } }
		
		/// <summary>
		/// The Rev tag field.
		/// </summary>
		public string Rev { get { return _sRev; } set { _sRev = Util.ClearString(value); } }
		
		/// <summary>
		/// The Media tag field.
		/// </summary>
		public string Media { get { return _sMedia; } set { _sMedia = Util.ClearString(value); } }
		
		/// <summary>
		/// The Title tag field.
		/// </summary>
		public string Title { get { return _sTitle; } set { _sTitle = Util.ClearString(value); } }
		
		/// <summary>
		/// The Target tag field.
		/// </summary>
		public string Target { get { return _sTarget; } set { _sTarget = Util.ClearString(value); } }
		
		/// <summary>
		/// The Lang tag field.
		/// </summary>
		public string Lang { get { return _sLang; } set { _sLang = Util.ClearString(value); } }
		
		/// <summary>
		/// The Dir tag field.
		/// </summary>
		public string Dir { get { return _sDir; } set { _sDir = Util.ClearString(value); } }

		/// <summary>Gets the HTML Link tag.</summary>
		public string GetTag()
		{
			string sTag = "";
			sTag = "\n<LINK";

			if (Href.Length > 0)
				sTag += " HREF=\"" + Href + "\"";
			if (Type.Length > 0)
				sTag += " TYPE=\"" + Type + "\"";
			if (Rel.Length > 0)
				sTag += " REL=\"" + Rel + "\"";
			if (Media.Length > 0)
				sTag += " MEDIA=\"" + Media + "\"";
			if (HrefLang.Length > 0)
				sTag += " HREFLANG=\"" + HrefLang + "\"";
			if (Lang.Length > 0)
				sTag += " LANG=\"" + Lang + "\"";
			if (Charset.Length > 0)
				sTag += " CHARSET=\"" + Charset + "\"";
			if (Rev.Length > 0)
				sTag += " REV=\"" + Rev + "\"";
			if (Title.Length > 0)
				sTag += " TITLE=\"" + Title + "\"";
			if (Target.Length > 0)
				sTag += " TARGET=\"" + Target + "\"";
			if (Dir.Length > 0)
				sTag += " DIR=\"" + Dir + "\"";
			
			sTag += "/>\n";

			return sTag;
		}
	}
}
