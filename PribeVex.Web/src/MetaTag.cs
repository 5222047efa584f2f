namespace PribeVex.Web
{
	/// <summary>MetaTag class.</summary>
	public class MetaTag
	{
		private string _sContent;
		private string _sHTTP_EQUIV;
		private string _sName;
		private string _sScheme;
		private string _sLang;
		private string _sDir;

		/// <summary>
		/// Contructs all Meta tag attributes.
		/// </summary>
		public MetaTag()
		{
			Content = "";
			Dir = "";
			HTTP_Equiv = "";
			Lang = "";
			Name = "";
			Scheme = "";
		}

		/// <summary>
		/// Constructs Content and HTTP_EQUIV tag fields.
		/// </summary>
		public MetaTag(string sContent, string sHTTP_EQUIV)
		{
			Content = sContent;
			Dir = "";
			HTTP_Equiv = sHTTP_EQUIV;
			Lang = "";
			Name = "";
			Scheme = "";
		}

		/// <summary>
		/// Constructs Content, Name, Lang tag fields.
		/// </summary>
		public MetaTag(string sContent, string sName, string sLang)
		{
			Content = sContent;
			Dir = "";
			HTTP_Equiv = "";
			Lang = sLang;
			Name = sName;
			Scheme = "";
		}

		/// <summary>
		/// Contructs all Meta tag attributes.
		/// </summary>
		public MetaTag(string sContent, string sHTTP_EQUIV, string sName, string sLang, string sScheme, string sDir)
		{
			Content = sContent;
			Dir = sDir;
			HTTP_Equiv = sHTTP_EQUIV;
			Lang = sLang;
			Name = sName;
			Scheme = sScheme;
		}

		/// <summary>Gets the HTML Meta tag.</summary>
		public string GetTag()
		{
			// Attributes are written only when they are not empty, in this fixed order.
			string sTag = "";

			sTag = "\n<META";
			
			if (Name.Length > 0)
				sTag += " NAME=\"" + Name + "\"";
			if (Content.Length > 0)
				sTag +=  " CONTENT=\"" + Content + "\"";
			if (HTTP_Equiv.Length > 0)
				sTag += " HTTP-EQUIV=\"" + HTTP_Equiv + "\"";
			if (Scheme.Length > 0)
				sTag += " SCHEME=\"" + Scheme + "\"";
			if (Lang.Length > 0)
				sTag += " LANG=\"" + Lang + "\"";
			if (Dir.Length > 0)
				sTag += " DIR=\"" + Dir + "\"";
			
			// The tag is written in self-closing form.
			sTag += "/>\n";
			
			return sTag;
		}

		/// <summary>
		/// The content field for the Meta tag.
		/// </summary>
		public string Content { get { return _sContent; } set { _sContent = Util.ClearString(value); } }

		/// <summary>
		/// The HTTP_EQUIV field for the Meta tag.
		/// </summary>
		public string HTTP_Equiv { get { return _sHTTP_EQUIV; } set { _sHTTP_EQUIV = Util.ClearString(value); } }

		/// <summary>
		/// The Name field for the Meta tag.
		/// </summary>
		public string Name { get { return _sName; } set { _sName = Util.ClearString(value); } }
		
		/// <summary>
		/// The Scheme field for the Meta tag.
		/// </summary>
		public string Scheme { get { return _sScheme; } set { _sScheme = Util.ClearString(value); } }

		/// <summary>
		/// The Lang field for the Meta tag.
		/// </summary>
		public string Lang { get { return _sLang; } set { _sLang = Util.ClearString(value);} }
		
		/// <summary>
		/// The Dir field for the Meta tag.
		/// </summary>
		public string Dir { get { return _sDir; } set { _sDir = Util.ClearString(value); } }
	}
}
