using System;
using System.Xml;



namespace PribeVex.Net.Atom
{
	/// <summary>
	/// Atom Category class
	/// </summary>
	[Serializable]
	public class Category
	{
		private string sTerm;
		private string sSheme;
		private string sLabel;

		/// <summary>
		/// Term property
		/// </summary>
		public string Term
		{
			get
			{
				return sTerm;
			}
			set
			{
				sTerm = value;
			}
		}

		/// <summary>
		/// Sheme property
		/// </summary>
		public string Sheme
		{
			get
			{
				return sSheme;
			}
			set
			{
				sSheme = value;
			}
		}

		/// <summary>
		/// Label property
		/// </summary>
		public string Label
		{
			get
			{
				return sLabel;
			}
			set
			{
				sLabel = value;
			}
		}


		/// <summary>
		/// Category constructor
		/// </summary>
		public Category()
		{
			// Every property starts as an empty string, so PrepareXML can call Equals on each one
			// without a null check.
			Term	= "";
			Sheme	= "";
			Label	= "";
		}

		/// <summary>
		/// Parse XML Node to properties
		/// </summary>
		/// <param name="Node"></param>
		public void ParseXML(XmlNode Node)
		{

			// Only attributes that are present overwrite the defaults. A missing attribute leaves
			// the property as an empty string, and that empty value is then left out on output.
			if(Node.Attributes["label"] != null)
			{
				Label = Node.Attributes["label"].InnerText;
			}
			// The attribute name here must stay the same as the one PrepareXML writes, or a saved
			// category will not read back.
			if(Node.Attributes["scheme"] != null)
			{
				Sheme = Node.Attributes["scheme"].InnerText;
			}
			if(Node.Attributes["term"] != null)
			{
				Term = Node.Attributes["term"].InnerText;
			}
		}
		/// <summary>
		/// Prepare XML node from properties
		/// </summary>
		/// <param name="Node"></param>
		public void PrepareXML(XmlDocument doc, XmlNode Node)
		{			
			XmlAttribute att;
			// The element takes the namespace of the element it is appended to, the Atom namespace
			// under a feed or an entry.
			XmlNode nd = doc.CreateNode(XmlNodeType.Element, "category", Node.NamespaceURI);

			// Empty properties produce no attribute at all. A category with every property empty
			// is written as a bare category element.
			if(!Label.Equals(""))
			{
				att = (XmlAttribute)doc.CreateNode(XmlNodeType.Attribute, "label","");
				att.InnerText = Label;
				nd.Attributes.Append(att);
			}
			if(!Term.Equals(""))
			{
				att = (XmlAttribute)doc.CreateNode(XmlNodeType.Attribute, "term","");
				att.InnerText = Term;
				nd.Attributes.Append(att);
			}
			if(!Sheme.Equals(""))
			{
				att = (XmlAttribute)doc.CreateNode(XmlNodeType.Attribute, "scheme","");
				att.InnerText = Sheme;
				nd.Attributes.Append(att);
			}
			Node.AppendChild(nd);
		}
	}
}
