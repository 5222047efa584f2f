using System;

namespace PribeVex.Net.Atom
{
	/// <summary>
	/// Summary description for Link.
	/// </summary>
	[Serializable]
	public class Link
	{
		private string sHref;
		private string sRel;
		private string sType;
		private string sHrefLang;
		private string sTitle;
		private string sLength;

		#region Properties

		/// <summary>
		/// Gets or sets the href.
		/// </summary>
		/// <value>The href.</value>
		public string Href
		{
			get
			{
				return sHref;
			}
			set
			{
				sHref = value;
			}
		}

		/// <summary>
		/// Gets or sets the rel.
		/// </summary>
		/// <value>The rel.</value>
		public string Rel
		{
			get
			{
				return sRel;
			}
			set
			{
				sRel = value;
			}
		}

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value>The type.</value>
		public string Type
		{
			get
			{
				return sType;
			}
			set
			{
				sType = value;
			}
		}

		/// <summary>
		/// Gets or sets the href lang.
		/// </summary>
		/// <value>The href lang.</value>
		public string HrefLang
		{
			get
			{
				return sHrefLang;
			}
			set
			{
				sHrefLang = value;
			}
		}

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		public string Title
		{
			get
			{
				return sTitle;
			}
			set
			{
				sTitle = value;
			}
		}

		/// <summary>
		/// Gets or sets the length.
		/// </summary>
		/// <value>The length.</value>
		public string Length
		{
			get
			{
				return sLength;
			}
			set
			{
				sLength = value;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Initialize instance of the <see cref="Link"/> class.
		/// </summary>
		public Link()
		{
			Length		= "";
			Title		= "";
			Type		= "";
			Href		= "";
			HrefLang	= "";
			Rel			= "";
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Parse Xml node and set its attributes to properties
		/// </summary>
		/// <param name="Node"></param>
		public void ParseXML(System.Xml.XmlNode Node)
		{
			// Only attributes that are present overwrite the empty defaults. Length is kept as a
			// string and never parsed as a number.
			if(Node.Attributes["href"] != null)
			{
				Href = Node.Attributes["href"].InnerText;
			}
			if(Node.Attributes["hreflang"] != null)
			{
				HrefLang = Node.Attributes["hreflang"].InnerText;
			}
			if(Node.Attributes["length"] != null)
			{
				Length = Node.Attributes["length"].InnerText;
			}
			if(Node.Attributes["rel"] != null)
			{
				Rel = Node.Attributes["rel"].InnerText;
			}
			if(Node.Attributes["title"] != null)
			{
				Title = Node.Attributes["title"].InnerText;
			}
			if(Node.Attributes["type"] != null)
			{
				Type = Node.Attributes["type"].InnerText;
			}
		}

		/// <summary>
		/// Prepare a Xml node and appends it to a specified node with properties
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="Node"></param>
		public void PrepareXML(System.Xml.XmlDocument doc, System.Xml.XmlNode Node)
		{
			System.Xml.XmlNode		nd;
			System.Xml.XmlAttribute att;

			nd	= doc.CreateNode(System.Xml.XmlNodeType.Element, "link", Node.NamespaceURI);

			// An empty property produces no attribute. A Link with every property empty is written
			// as a bare link element.
			if(!Href.Equals(""))
			{
				att = (System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute, "href","");
				att.InnerText = Href;
				nd.Attributes.Append(att);
			}
			if(!HrefLang.Equals(""))
			{
				att = (System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute, "hreflang","");
				att.InnerText = HrefLang;
				nd.Attributes.Append(att);
			}
			if(!Length.Equals(""))
			{
				att = (System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute, "length","");
				att.InnerText = Length;
				nd.Attributes.Append(att);
			}
			if(!Rel.Equals(""))
			{
				att = (System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute, "rel","");
				att.InnerText = Rel;
				nd.Attributes.Append(att);
			}
			if(!Title.Equals(""))
			{
				att = (System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute, "title","");
				att.InnerText = Title;
				nd.Attributes.Append(att);
			}
			if(!Type.Equals(""))
			{
				att = (System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute, "type","");
				att.InnerText = Type;
				nd.Attributes.Append(att);
			}

			Node.AppendChild(nd);
		}
		#endregion

	}
}
