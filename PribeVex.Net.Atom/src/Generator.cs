using System;

namespace PribeVex.Net.Atom
{
	/// <summary>
	/// Summary description for Generator.
	/// </summary>
	[Serializable]
	public class Generator
	{
		private string sUri;
		private string sVersion;
		private string sText;

		#region Properties

		/// <summary>
		/// Gets or sets the URI.
		/// </summary>
		/// <value>The URI.</value>
		public string URI
		{
			get
			{
				return sUri;
			}
			set
			{
				sUri = value;
			}
		}

		/// <summary>
		/// Gets or sets the version.
		/// </summary>
		/// <value>The version.</value>
		public string Version
		{
			get
			{
				return sVersion;
			}
			set
			{
				sVersion = value;
			}
		}

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		/// <value>The text.</value>
		public string Text
		{
			get
			{
				return sText;
			}
			set
			{
				sText = value;
			}
		}
		
		#endregion

		#region Constructors
		public Generator()
		{
			URI			= "";
			Version		= "";
			Text		= "";
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Parse document
		/// </summary>
		/// <param name="Node"></param>
		public void ParseXML(System.Xml.XmlNode Node)
		{
			// InnerText takes the text of all descendants, not only direct text.
			Text = Node.InnerText;

			// Attributes that are absent keep their previous values, which are empty strings on a
			// new Generator.
			if(Node.Attributes["uri"] != null)
			{
				URI = Node.Attributes["uri"].InnerText;
			}
			if(Node.Attributes["version"] != null)
			{
				Version = Node.Attributes["version"].InnerText;
			}
		}

		/// <summary>
		/// Prepare XML node and append it to a Node
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="Node"></param>
		public void PrepareXML(System.Xml.XmlDocument doc, System.Xml.XmlNode Node)
		{			
			System.Xml.XmlNode		nd;
			System.Xml.XmlAttribute att;

			nd	= doc.CreateNode(System.Xml.XmlNodeType.Element, "generator", Node.NamespaceURI);
			// The element text is always written, while empty Version and URI produce no
			// attributes.
			nd.InnerText = Text;

			if(!Version.Equals(""))
			{
				att = (System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute, "version","");
				att.InnerText = Version;
				nd.Attributes.Append(att);
			}
			if(!URI.Equals(""))
			{
				att = (System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute, "uri","");
				att.InnerText = URI;
				nd.Attributes.Append(att);
			}

			Node.AppendChild(nd);
		}

		#endregion
	}
}
