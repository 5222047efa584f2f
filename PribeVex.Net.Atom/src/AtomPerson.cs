using System;
using System.Xml;

namespace PribeVex.Net.Atom
{
	/// <summary>
	/// Type of person. Author or contributor.
	/// </summary>
	public enum enPersonType
	{
		/// <summary>
		/// Author
		/// </summary>
		Author		= 1,
		/// <summary>
		/// Contributor
		/// </summary>
		Contributor	= 2
	}

	/// <summary>
	/// Atom person
	/// </summary>
	[Serializable]
	public class Person
	{
		private string sName;
		private string sUri;
		private string sEmail;

		#region Properties

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get
			{				
				return sName;
			}
			set
			{
				sName = value;
			}
		}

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
		/// Gets or sets the email.
		/// </summary>
		/// <value>The email.</value>
		public string Email
		{
			get
			{				
				return sEmail;
			}
			set
			{
				sEmail = value;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Initialize instance of the <see cref="Person"/> class.
		/// </summary>
		public Person()
		{
			Email	= "";
			URI		= "";
			Name	= "";
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Parse XML node and fill properties
		/// </summary>
		/// <param name="Node"></param>
		public void ParseXML(XmlNode Node)
		{
			// Only direct children are read. Repeated name, email or uri elements overwrite
			// earlier ones, so the last one wins.
			foreach(XmlNode nd in Node.ChildNodes)
			{
				if(nd.Name == "uri")
				{
					URI		= nd.InnerText;
				}
				if(nd.Name == "email")
				{
					Email	= nd.InnerText;
				}
				if(nd.Name == "name")
				{
					Name	= nd.InnerText;
				}

			}
		}

		/// <summary>
		/// Prepare XML node from properties to map it to nodes
		/// </summary>
		/// <param name="Node"></param>
		/// <param name="Type"></param>
		public void PrepareXML(XmlDocument doc, XmlNode Node, enPersonType Type)
		{
			XmlNode		nd, var;

			// The element name comes from the type passed in, not from how the person was parsed.
			// The caller picks it by collection.
			if(Type == enPersonType.Author)
			{
				nd = doc.CreateNode(XmlNodeType.Element, "author", Node.NamespaceURI);
			}
			else
			{
				nd = doc.CreateNode(XmlNodeType.Element, "contributor", Node.NamespaceURI);
			}

			// Empty properties are left out, so a Person with nothing set is written as an empty
			// author or contributor element.
			if(!Name.Equals(""))
			{
				var		= doc.CreateNode(XmlNodeType.Element, "name", Node.NamespaceURI);
				var.InnerText		= Name;
				nd.AppendChild(var);
			}
			if(!Email.Equals(""))
			{
				var		= doc.CreateNode(XmlNodeType.Element, "email", Node.NamespaceURI);
				var.InnerText		= Email;
				nd.AppendChild(var);
			}
			if(!URI.Equals(""))
			{
				var		= doc.CreateNode(XmlNodeType.Element, "uri", Node.NamespaceURI);
				var.InnerText		= URI;
				nd.AppendChild(var);
			}
			
			Node.AppendChild(nd);
		}
		#endregion
	}
}
