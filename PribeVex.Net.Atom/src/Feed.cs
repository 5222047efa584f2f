using System;
using System.Text;
using System.Xml;
using System.Web;
using System.Net;
using System.IO;

namespace PribeVex.Net.Atom
{
	/// <summary>
	/// Summary description for Feed.
	/// </summary>
	[Serializable]
	public class Feed
	{
		private string				sID;
		private string				sTitle;
		private DateTime			dtUpdated;
		private EntryCollection	    oEntry;
		private PersonCollection	oAuthor;
		private LinkCollection		oLink;
		private CategoryCollection	oCategory;
		private PersonCollection	oContributor;
		private Generator			oGenerator;
		private string				sIcon;
		private string				sLogo;
		private string				sRights;
		private string				sSubTitle;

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
		/// Gets or sets the entries.
		/// </summary>
		/// <value>The entries.</value>
		public EntryCollection Entries
		{
			get
			{				
				return oEntry;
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
		/// Gets or sets the generator.
		/// </summary>
		/// <value>The generator.</value>
		public Generator Generator
		{
			get
			{
				return oGenerator;
			}
		}


		/// <summary>
		/// Gets or sets the icon.
		/// </summary>
		/// <value>The icon.</value>
		public string Icon
		{
			get
			{
				return sIcon;
			}
			set
			{
				sIcon = value;
			}
		}

		/// <summary>
		/// Gets or sets the logo.
		/// </summary>
		/// <value>The logo.</value>
		public string Logo
		{
			get
			{
				return sLogo;
			}
			set
			{
				sLogo = value;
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
		/// Gets or sets the sub title.
		/// </summary>
		/// <value>The sub title.</value>
		public string SubTitle
		{
			get
			{				
				return sSubTitle;
			}
			set
			{
				sSubTitle = value;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Initialize instance of the <see cref="Feed"/> class.
		/// </summary>
		public Feed()
		{
			// The licence check runs before any field is set, so an expired trial throws and no
			// Feed is ever constructed.
			Lic.CheckLic();
			ID			= "";
			Title		= "";
			Updated		= DateTime.MinValue;
			oAuthor		= new PersonCollection();
			oLink		= new LinkCollection();
			oCategory	= new CategoryCollection();
			oContributor= new PersonCollection();
			oGenerator	= new Generator();
			oEntry		= new EntryCollection();
			Icon		= "";
			Logo		= "";
			SubTitle	= "";
			Rights		= "";
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Load Atom feed from URL
		/// </summary>
		/// <param name="URL"></param>
		public void Load (string URL)
		{
			XmlDocument		doc = new XmlDocument();
			WebClient		wc = new WebClient();
			MemoryStream	strm;

			// A null resolver stops the document from fetching external DTDs or entities while it
			// loads.
			doc.XmlResolver = null;

			// Get resource and fill returned packet to the stream
			try
			{

				// The whole response is buffered in memory before parsing. Any download failure is
				// rethrown as a generic Exception, and the cause is not kept.
				strm = new MemoryStream(wc.DownloadData(URL));
			}
			catch(Exception)
			{
				throw new Exception("Can't receive resource data from URL");
			}
			finally
			{
				wc.Dispose();
			}
			// Load data from the stream
			try
			{
				doc.Load(strm);
			}
			catch(Exception)
			{
				doc = null;
				throw new Exception("Can't format XML from resource data");
			}

			// Parsing adds to the existing collections. Loading twice into the same Feed therefore
			// accumulates authors, entries and links.
			this.ParseAtomFeed(doc);

		
			doc	= null;

		}
		
		/// <summary>
		/// Load Atom feed from file
		/// </summary>
		/// <param name="sFileName"></param>
		public void LoadFile (string sFileName)
		{
			XmlDocument		doc = new XmlDocument();

			doc.XmlResolver = null;

			// The file is checked up front so a missing file gives its own message instead of an
			// XML load error.
			if(!System.IO.File.Exists(sFileName))
			{
				throw new Exception("Atom file not found");
			}
			
			// Load data from the stream
			try
			{
				doc.Load(sFileName);
			}
			catch(Exception x)
			{
				doc = null;
				throw new Exception("Can't format XML from resource data. XML Error: " + x.Message);
			}
			this.ParseAtomFeed(doc);

			doc = null;
		}

		/// <summary>
		/// Load Atom Feed from XML string
		/// </summary>
		/// <param name="sXML"></param>
		public void LoadXMLString (string sXML)
		{
			XmlDocument		doc = new XmlDocument();

			doc.XmlResolver = null;

			// Load data from the stream
			try
			{
				doc.LoadXml(sXML);
			}
			catch(Exception x)
			{
				doc = null;
				throw new Exception("Can't format XML from resource data. XML Error: " + x.Message);
			}
			this.ParseAtomFeed(doc);

			doc = null;
		}

		/// <summary>
		/// Publish Atom feed in to the request stream
		/// </summary>
		/// <param name="Response"></param>
		public void PublishAtom(HttpResponse Response)
		{
			XmlDocument		doc;

			doc = this.PrepareXML();
			// InnerXml does not contain an XML declaration, so one is prepended to match the UTF-8
			// encoding set below.
			string sBaseXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n";
			try
			{
				Response.Clear();
				Response.ContentType = "application/atom+xml";
				Response.ContentEncoding = System.Text.Encoding.UTF8;
				Response.Write(sBaseXml + doc.InnerXml);
				Response.Flush();
			}
			catch(Exception x)
			{
				doc = null;
				throw new Exception("Can't publish Atom. Error: " + x.Message);
			}
			doc = null;
			// Response.End stops the request, so nothing the caller writes after PublishAtom
			// reaches the client. It stays outside the try block: under ASP.NET it raises
			// ThreadAbortException, which the catch would turn into an error page.
			Response.End();

		}

		/// <summary>
		/// Save Atom feed as file
		/// </summary>
		/// <param name="sFileName"></param>
		public void SaveAtom (string sFileName)
		{
			XmlDocument		doc;

			doc = this.PrepareXML();
			try
			{
				// XmlDocument.Save writes its own declaration, so unlike PublishAtom no prolog is
				// added here.
				doc.Save(sFileName);

			}
			catch(Exception x)
			{
				doc = null;
				throw new Exception("Can't save RSS to file. Error : " + x.Message);
			}

			doc = null;
		}

		/// <summary>
		/// Returns Atom date from date, formated according Atom standard
		/// </summary>
		/// <param name="dtTmp"></param>
		/// <returns></returns>
		public static string GetAtomDateStringFromDate(DateTime dtTmp)
		{

			// The output always ends in "Z". The DateTime is not converted, so its value is
			// written as UTC whatever its Kind. For example, 2014-03-05 09:07:02 becomes
			// "2014-03-05T09:07:02Z".
			string		sRet;


			sRet = "";
			sRet += dtTmp.Year.ToString("0000");
			sRet += "-";
			// The year is zero-padded to four digits, and month, day, hour, minute and second to
			// two.
			if(dtTmp.Month.ToString().Length == 1)
			{
				sRet += "0";
			}

			sRet += dtTmp.Month.ToString();
			sRet += "-";
			if(dtTmp.Day.ToString().Length == 1)
			{
				sRet += "0";
			}

			sRet += dtTmp.Day.ToString();
			sRet += "T";
			if(dtTmp.Hour.ToString().Length == 1)
			{
				sRet += "0";
			}

			sRet += dtTmp.Hour.ToString();
			sRet += ":";
			if(dtTmp.Minute.ToString().Length == 1)
			{
				sRet += "0";
			}

			sRet += dtTmp.Minute.ToString();
			sRet += ":";
			if(dtTmp.Second.ToString().Length == 1)
			{
				sRet += "0";
			}

			sRet += dtTmp.Second.ToString();
			sRet += "Z";

			return sRet;
		}

		/// <summary>
		/// Return DateTime from Atom date string
		/// </summary>
		/// <param name="sTmp"></param>
		/// <returns></returns>
		public static DateTime GetDateFromAtomDateString(string sTmp)
		{

			int			iYear;
			int			iMonth;
			int			iDay;
			int			iHour;
			int			iMinute;
			int			iSecond;
			DateTime	dtTmp;

			try
			{
				// The input must contain "T" with a "Y-M-D" date before it. Any parse failure or
				// out-of-range value is caught below and becomes DateTime.MinValue.
				iYear		= Int32.Parse( sTmp.Split( 'T' )[0].Split( '-' )[0] );
				iMonth		= Int32.Parse( sTmp.Split( 'T' )[0].Split( '-' )[1] );
				iDay		= Int32.Parse( sTmp.Split( 'T' )[0].Split( '-' )[2] );
				sTmp		= sTmp.Split( 'T' )[1];

				// Zone designators and fractions are cut off without any adjustment. For example,
				// "09:07:02.5+01:00" becomes "09:07:02", and the offset is discarded.
				sTmp = sTmp.Split('Z')[0];
				sTmp = sTmp.Split('+')[0];
				sTmp = sTmp.Split('-')[0];
				sTmp = sTmp.Split('.')[0];

				iHour		= Int32.Parse( sTmp.Split( ':' )[0] );
				iMinute		= Int32.Parse( sTmp.Split( ':' )[1] );
				iSecond		= Int32.Parse( sTmp.Split( ':' )[2] );

				// Seconds are required. A time such as "09:07" fails and yields MinValue.
				dtTmp = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond);					
			}	
			catch
			{
				dtTmp = System.DateTime.MinValue;
				
			}

			return dtTmp;
		}

		/// <summary>
		/// Parse Atom Feed from XML document
		/// </summary>
		/// <param name="doc"></param>
		protected void ParseAtomFeed (XmlDocument doc)
		{
			XmlNode		ndItem;

            Person      pTmp;
            Category    cTmp;
            Link        ltmp;
            Entry       entrTmp;

			try
			{
				// The root element must be named exactly "feed", or the document is reported as not
				// Atom. Its namespace is not checked.
				ndItem = doc["feed"];
				if(ndItem == null) throw new XmlException();
			}
			catch
			{
				throw new Exception("Resource return response not in Atom format");
			}

			foreach(XmlNode node in ndItem)
			{
				if(node.Name == "id")
				{
					ID = node.InnerText;
				}
				if(node.Name == "title")
				{
					Title = node.InnerText;
				}
				if(node.Name == "icon")
				{
					Icon = node.InnerText;
				}
				if(node.Name == "logo")
				{
					Logo = node.InnerText;
				}
				if(node.Name == "rights")
				{
					Rights = node.InnerText;
				}
				if(node.Name == "subtitle")
				{
					SubTitle = node.InnerText;
				}
				if(node.Name == "updated")
				{
					Updated = GetDateFromAtomDateString(node.InnerText.Trim());
				}
				if(node.Name == "author" || node.Name == "contributor")
				{
					pTmp = new Person();				
					pTmp.ParseXML(node);
					if(node.Name == "contributor")
					{
						Contributor.Add(pTmp);
					}
					else
					{
						Author.Add(pTmp);
					}
				}
				if(node.Name == "category")
				{
					cTmp = new Category();
					cTmp.ParseXML(node);
                    Category.Add(cTmp);
				}
				if(node.Name == "entry")
				{
					entrTmp = new Entry();
					entrTmp.ParseXML(node);
					Entries.Add(entrTmp);
				}
				if(node.Name == "generator")
				{
					// The generator is parsed into the single existing object, so a later
					// generator element overwrites the earlier one.
					Generator.ParseXML(node);
				}
				if(node.Name == "link")
				{
					ltmp = new Link();
					ltmp.ParseXML(node);
                    Link.Add(ltmp);
				}
			}

		}

		/// <summary>
		/// Prepare Atom document from feed
		/// </summary>
		protected XmlDocument PrepareXML()
		{
			XmlDocument		doc;
			XmlNode			nd;
			XmlNode			ndItem;

			doc		= new XmlDocument();
			// The root is created in the Atom namespace, and every element written under it takes
			// the namespace of the element it is appended to.
			nd		= doc.CreateNode(XmlNodeType.Element, "feed", "http://www.w3.org/2005/Atom");

			ndItem	= doc.CreateNode(XmlNodeType.Element, "id", nd.NamespaceURI);
			ndItem.InnerText	= ID;
			nd.AppendChild(ndItem);

			ndItem	= doc.CreateNode(XmlNodeType.Element, "title", nd.NamespaceURI);
			ndItem.InnerText	= Title;
			nd.AppendChild(ndItem);

			ndItem	= doc.CreateNode(XmlNodeType.Element, "logo", nd.NamespaceURI);
			ndItem.InnerText	= Logo;
			nd.AppendChild(ndItem);

			ndItem	= doc.CreateNode(XmlNodeType.Element, "icon", nd.NamespaceURI);
			ndItem.InnerText	= Icon;
			nd.AppendChild(ndItem);

			ndItem	= doc.CreateNode(XmlNodeType.Element, "rights", nd.NamespaceURI);
			ndItem.InnerText	= Rights;
			nd.AppendChild(ndItem);

			ndItem	= doc.CreateNode(XmlNodeType.Element, "subtitle", nd.NamespaceURI);
			ndItem.InnerText	= SubTitle;
			nd.AppendChild(ndItem);

			ndItem	= doc.CreateNode(XmlNodeType.Element, "updated", nd.NamespaceURI);
			ndItem.InnerText	= GetAtomDateStringFromDate(Updated);
			nd.AppendChild(ndItem);

            foreach (Person p in Author)
            {
                p.PrepareXML(doc, nd, enPersonType.Author);
            }
            foreach (Person p in Contributor)
            {
                p.PrepareXML(doc, nd, enPersonType.Contributor);
            }
            foreach (Category c in this.Category)
            {
                c.PrepareXML(doc, nd);
            }

            // The generator is always written, even when all its values are empty.
            this.Generator.PrepareXML(doc, nd);
            foreach (Link l in this.Link)
            {
                l.PrepareXML(doc, nd);
            }
            // Entries are written last, after all feed-level elements.
            foreach (Entry e in this.Entries)
            {
                e.PrepareXML(doc, nd);
            }
			doc.AppendChild(nd);
			return doc;
		}

		#endregion

	}
}
