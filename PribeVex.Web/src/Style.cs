using System;

namespace PribeVex.Web
{
	/// <summary>Style class.</summary>
	public class Style
	{
		private string _sSource;
		private string _sType;
		private string _sMedia;
		private string _sTitle;

		/// <summary>
		/// Contructs all Style attributes.
		/// </summary>
		public Style()
		{
			Source = "";
			Type = "";
			Media = "";
			Title = "";
		}

		/// <summary>
		/// Constructs Source attribute.
		/// </summary>
		public Style(string sSource)
		{
			// Source is stored unescaped because it is the raw style text; the other values pass
			// through Util.ClearString.
			Source = sSource;
			Type = "";
			Media = "";
			Title = "";
		}

		/// <summary>
		/// Constructs Source and Media attributes.
		/// </summary>
		public Style(string sSource, string sMedia)
		{
			Source = sSource;
			Type = "";
			Media = sMedia;
			Title = "";
		}

		/// <summary>
		/// Constructs Source, Media, Type and Title attributes.
		/// </summary>
		public Style(string sSource, string sMedia, string sType, string sTitle)
		{
			Source = sSource;
			Type = sType;
			Media = sMedia;
			Title = sTitle;
		}

		/// <summary>
		/// The Source attribute for Style tag.
		/// </summary>
		public string Source { get { return _sSource; } set { _sSource = value; } }

		/// <summary>
		/// The Media attribute for Style tag.
		/// </summary>
		public string Media { get { return _sMedia; } set { _sMedia = Util.ClearString(value); } }

		/// <summary>
		/// The Title attribute for Style tag.
		/// </summary>
		public string Title { get { return _sTitle; } set { _sTitle = Util.ClearString(value); } }
		
		/// <summary>
		/// The Type attribute for Style tag.
		/// </summary>
		public string Type { get { return _sType; } set { _sType = Util.ClearString(value); } }

		/// <summary>Gets the HTML Style tag.</summary>
		public string GetTag()
		{
			// Writes the Media, Type and Title attributes when they are not empty, then the raw
			// Source between explicit open and close tags.
			string sTag = "";
			sTag = "\n<STYLE";

			if (Media.Length > 0)
				sTag += " MEDIA=\"" + Media + "\"";
			if (Type.Length > 0)
				sTag += " TYPE=\"" + Type + "\"";
			if (Title.Length > 0)
				sTag += " TITLE=\"" + Title + "\"";

			sTag +=">";

			if (Source.Length > 0)
				sTag += "\n" + Source + "\n";

			sTag += "</STYLE>\n";

			return sTag;
		}
	}
}
