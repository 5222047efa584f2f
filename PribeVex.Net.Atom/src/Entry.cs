using System;
using System.Xml;

namespace PribeVex.Net.Atom
{
	/// <summary>
	/// Summary description for Entry.
	/// </summary>
	[Serializable]
	public class Entry
	{
		private string					sID;
		private string					sTitle;
		private DateTime				dtUpdated;
		private PersonCollection		oAuthor;
		private LinkCollection			oLink;
		private string					sContent;
		private string					sSummary;
		private CategoryCollection		oCategory;
		private PersonCollection		oContributor;
		private string					sRights;
		private DateTime				dtPublished;
		

		#region Properties

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>The id.</value>
		public string ID
		{
			get
			{
				return sID;
			}
			set
			{
				sID = value;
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
		/// Gets or sets the updated.
		/// </summary>
		/// <value>The updated.</value>
		public DateTime Updated
		{
			get
			{
				return dtUpdated;
			}
			set
			{
				dtUpdated = value;
			}
		}

		/// <summary>
		/// Gets or sets the author.
		/// </summary>
		/// <value>The author.</value>
		public PersonCollection Author
		{
			get
			{
			    return oAuthor;
			}
		}


		/// <summary>
		/// Gets or sets the link.
		/// </summary>
		/// <value>The link.</value>
		public LinkCollection Link
		{
			get
			{
                return oLink;
			}
        }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        public string Content
		{
			get
			{
				return sContent;
			}
			set
			{
				sContent = value;
			}
        }

        /// <summary>
        /// Gets or sets the summary.
        /// </summary>
        /// <value>The summary.</value>
        public string Summary
		{
			get
			{
				return sSummary;
			}
			set
			{
				sSummary = value;
			}
        }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>The category.</value>
        public CategoryCollection Category
        {
			get
			{
                return oCategory;
			}
        }

        /// <summary>
        /// Gets or sets the contributor.
        /// </summary>
        /// <value>The contributor.</value>
        public PersonCollection Contributor
        {
			get
			{
                return oContributor;
			}
        }

        /// <summary>
        /// Gets or sets the rights.
        /// </summary>
        /// <value>The rights.</value>
        public string Rights
		{
			get
			{
				return sRights;
			}
			set
			{
				sRights = value;
			}
        }

        /// <summary>
        /// Gets or sets the published.
        /// </summary>
        /// <value>The published.</value>
        public DateTime Published
		{
			get
			{
				return dtPublished;
			}
			set
			{
				dtPublished = value;
			}
        }

		#endregion
		
		#region Constructors

		/// <summary>
		/// Initialize instance of the <see cref="Entry"/> class.
		/// </summary>
		public Entry()
		{
            // Set up variables
			ID			= "";
			// Collections are created here and exposed only through getters, so callers add to
			// them but never replace them.
			Title		= "";
			// DateTime.MinValue stands for "not set". It is also what an unparsable date string
			// produces.
			Updated		= DateTime.MinValue;
			oAuthor		= new PersonCollection();
			oLink		= new LinkCollection();
			oCategory	= new CategoryCollection();
			oContributor= new PersonCollection();
			Rights		= "";
			Published	= DateTime.MinValue;
			Content		= "";
			Summary		= "";
		}

		#endregion
		
		#region Public methods

		/// <summary>
		/// Parse XML to store it in entry object
		/// </summary>
		/// <param name="ndRoot"></param>
		public void ParseXML (XmlNode ndRoot)
		{
            Person         pTmp;
            Category       cTmp;
            Link           ltmp;

			// Children are matched on Name, which includes any prefix. An element such as
			// "atom:title" therefore matches nothing and is skipped.
			foreach(XmlNode nd in ndRoot)
			{
				if(nd.Name == "id")
				{
					// For single-valued elements, a repeated element overwrites the earlier one,
					// so the last occurrence wins.
					ID = nd.InnerText;
				}
				if(nd.Name == "title")
				{
					Title = nd.InnerText;
				}
				if(nd.Name == "content")
				{
					Content = nd.InnerText;
				}
				if(nd.Name == "summary")
				{
					Summary = nd.InnerText;
				}
				if(nd.Name == "rights")
				{
					Rights = nd.InnerText;
				}
				if(nd.Name == "published")
				{
					// The text is trimmed first because the date parser splits on fixed separators
					// and would fail on surrounding whitespace.
					Published = Feed.GetDateFromAtomDateString(nd.InnerText.Trim());
				}
				if(nd.Name == "updated")
				{
					Updated = Feed.GetDateFromAtomDateString(nd.InnerText.Trim());
				}
				// Author and contributor share one parser. Only the target collection differs, and
				// repeated elements accumulate instead of overwriting.
				if(nd.Name == "author" || nd.Name == "contributor")
				{
					pTmp = new Person();
					pTmp.ParseXML(nd);
					if(nd.Name == "contributor")
					{
						Contributor.Add(pTmp);
					}
					else
					{
						Author.Add(pTmp);
					}
				}
				if(nd.Name == "category")
				{
					cTmp = new Category();
					cTmp.ParseXML(nd);
                    Category.Add(cTmp);
				}
				if(nd.Name == "link")
				{
					ltmp = new Link();
					ltmp.ParseXML(nd);
                    Link.Add(ltmp);
				}
			}
		}

		/// <summary>
		/// Prepare XML node from properties
		/// </summary>
		/// <param name="Node"></param>
        public void PrepareXML(XmlDocument doc, XmlNode Node)
        {
            // All scalar elements are written even when empty, unlike Person, Category and Link,
            // which leave out empty values.
            XmlNode nd = doc.CreateNode(XmlNodeType.Element, "entry", Node.NamespaceURI);
            XmlNode var = doc.CreateNode(XmlNodeType.Element, "id", Node.NamespaceURI);

            // ID
            var.InnerText = ID;
            nd.AppendChild(var);
			// Title
            var = doc.CreateNode(XmlNodeType.Element, "title", Node.NamespaceURI);
            var.InnerText = Title;
            nd.AppendChild(var);
            // Content
            var = doc.CreateNode(XmlNodeType.Element, "content", Node.NamespaceURI);
            var.InnerText = Content;
            nd.AppendChild(var);
            // Summary
            var = doc.CreateNode(XmlNodeType.Element, "summary", Node.NamespaceURI);
            var.InnerText = Summary;
            nd.AppendChild(var);
            // Rights
            var = doc.CreateNode(XmlNodeType.Element, "rights", Node.NamespaceURI);
            var.InnerText = Rights;
            nd.AppendChild(var);
            // Published
            var = doc.CreateNode(XmlNodeType.Element, "published", Node.NamespaceURI);
            // An unset date is written from DateTime.MinValue rather than being omitted.
            var.InnerText = Feed.GetAtomDateStringFromDate(Published);
            nd.AppendChild(var);
            // Updated
            var = doc.CreateNode(XmlNodeType.Element, "updated", Node.NamespaceURI);
            var.InnerText = Feed.GetAtomDateStringFromDate(Updated);
            nd.AppendChild(var);
            // Authors
            foreach (Person p in Author)
            {
                p.PrepareXML(doc, nd, enPersonType.Author);
            }
            // Contributors
            foreach (Person p in Contributor)
            {
                p.PrepareXML(doc, nd, enPersonType.Contributor);
            }
            // Categories
            foreach (Category c in this.Category)
            {
                c.PrepareXML(doc, nd);
            }
            // Links
            foreach (Link l in this.Link)
            {
                l.PrepareXML(doc, nd);
            }

            Node.AppendChild(nd);
        }

		#endregion
	}
}
