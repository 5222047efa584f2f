/*
 * Reads an OPML outline document from a URL, a file or a string into an object tree, and writes
 * that tree back out to a file or to an ASP.NET response. All three load methods build an
 * XmlDocument and hand it to ParseOPML. ParseOPML fills the shared Head and walks the body element
 * through the recursive ProcessOutline into Body. Writing goes the other way: PrepareXML builds a
 * fresh XmlDocument from Version, Head and Body, uses PrepareOutlines for the nesting, and
 * SaveOPML or PublishOPML emit it. Empty strings, -1 and DateTime.MinValue mean "not set" in
 * OPMLHead and OPMLOutline, and such values are left out of the output.
 */
#region UsingDirectives

using System;
using System.Collections;
using System.Net;
using System.Text;

#endregion

namespace PribeVex.Net.RSS
{
    /// <summary>
    /// Holds one OPML document. Head and Body are created once in the constructor and have no
    /// setters, so loads and edits change them in place, and a second load adds to the outlines
    /// already in Body rather than replacing them.
    /// </summary>
    [Serializable]
    public class OPMLDocument
    {
        /// <summary>
        /// Copied from the version attribute of the opml element on load, and written back as that
        /// attribute by PrepareXML even when it is empty.
        /// </summary>
        private string _version;
        private OPMLHead _head;
        private OPMLOutlineCollection _body;

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public OPMLHead Head
        {
            get{ return _head;}
        }

        public OPMLOutlineCollection Body
        {
            get{ return _body;}
        }
  
    
        public OPMLDocument()
        {
            Lic.CheckLic();
            _version="";
            _head=new OPMLHead();
            _body=new OPMLOutlineCollection();
        }
        
        /// <summary>
        /// Downloads the URL with WebClient and decodes the bytes as UTF-8, whatever encoding the
        /// XML itself declares, then parses the text. Any failure while downloading or decoding is
        /// replaced by one generic exception, so the original cause does not reach the caller.
        /// </summary>
        public void Load(string URL)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With no resolver, external DTDs and entities named in the XML are not fetched.
            doc.XmlResolver=null;
            WebClient wc=new WebClient();
            string sXML="";
            try
            {
                byte[] data=wc.DownloadData(URL);
                // The XML declaration must come first, so a byte order mark that GetString leaves
                // in the text as U+FEFF is trimmed before parsing.
                sXML=System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
                
                // Characters 0 to 31, which include tab, line feed and carriage return, all become
                // spaces. The control characters XML forbids then no longer stop LoadXml, but line
                // breaks inside text and attribute values are flattened as well.
                for (int i = 0 ; i < 32 ; i++) 
                    sXML = sXML.Replace(Convert.ToChar(i) , ' ');

                // U+FFFE and U+FFFF, which XML never allows, are also turned into spaces.
                for (int i = 65534 ; i < 65536 ; i++) 
                    sXML = sXML.Replace(Convert.ToChar(i) , ' ');
            }
            catch(Exception)
            {
                throw new Exception("Can't receive resource data from URL");
            }
            finally
            {
                wc.Dispose();
            }
            try
            {
                doc.LoadXml(sXML);
            }
            catch(Exception)
            {
                doc=null;
                // Here the XML error is rethrown without its message, unlike LoadFile and
                // LoadXMLString, which append it.
                throw new Exception("Can't format XML from resource data");
            }
        
            
            // ParseOPML writes into this instance's Head and Body as it goes, so a failure partway
            // through leaves the fields already read in place.
            ParseOPML(doc);
            doc=null;
        }
        
        /// <summary>
        /// The file is read by XmlDocument itself, so its declared encoding is honoured and no
        /// characters are replaced as in Load. The existence check gives a missing path its own
        /// message, and other read or XML errors are wrapped with the parser message appended.
        /// </summary>
        public void LoadFile(string sFileName)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver=null;
            if ( !System.IO.File.Exists(sFileName) )
            {
                throw new Exception("OPML file not found");
            }
            
            try
            {
                doc.Load(sFileName);
            }
            catch (Exception ex)
            {
                doc=null;
                throw new Exception("Can't format XML from resource data. XML Error: " + ex.Message);
            }
            
            ParseOPML(doc);
            doc=null;
        }
        
        /// <summary>
        /// Parses text the caller already holds. No byte order mark trimming or control character
        /// replacement is done here, so such characters make LoadXml fail.
        /// </summary>
        public void LoadXMLString(string sXML)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver=null;
            try
            {
                doc.LoadXml(sXML);
            }
            catch(Exception ex)
            {
                doc=null;
                throw new Exception("Can't format XML from resource data. XML Error: " + ex.Message);
            }
            
            ParseOPML(doc);
            doc=null;
        }
        
        /// <summary>
        /// Looks up the root element named opml, then visits only its direct children in document
        /// order. It handles head and body, ignores anything else, and matches element names
        /// case-sensitively.
        /// </summary>
        protected void ParseOPML(System.Xml.XmlDocument doc)
        {
            System.Xml.XmlNode root;
            try
            {
                root=doc["opml"];
                // doc["opml"] is null when the root element has another name, so reading
                // Attributes throws, and that is reported as not OPML. A missing version attribute
                // simply leaves Version as it was.
                if ( doc["opml"].Attributes["version"]!=null )
                    Version=doc["opml"].Attributes["version"].InnerText;
            }
            catch(Exception)
            {
                throw new Exception("Resource return response not in OPML format");
            }
            
            foreach(System.Xml.XmlNode node in root)
            {
                if ( node.Name=="head" )
                {
                    //process head
                    foreach(System.Xml.XmlNode chNode in node.ChildNodes)
                    {
                        // Each head child is tested against every name below. A name not listed is
                        // skipped, and a repeated one overwrites the earlier value.
                        if ( chNode.Name=="title" ) Head.Title=chNode.InnerText;
                        if ( chNode.Name=="ownerName" ) Head.OwnerName=chNode.InnerText;
                        if ( chNode.Name=="ownerEmail" ) Head.OwnerEmail=chNode.InnerText;
                        
                        if ( chNode.Name=="expansionState" ) Head.ExpansionState=chNode.InnerText;
                        // int.Parse has no fallback: non-numeric text, including an empty element,
                        // throws FormatException out of the load, unlike the date fields below.
                        if ( chNode.Name=="vertScrollState" ) Head.VertScrollState=int.Parse(chNode.InnerText);
                        
                        if ( chNode.Name=="windowBottom" ) Head.WindowBottom=int.Parse(chNode.InnerText);
                        if ( chNode.Name=="windowLeft" ) Head.WindowLeft=int.Parse(chNode.InnerText);
                        if ( chNode.Name=="windowRight" ) Head.WindowRight=int.Parse(chNode.InnerText);
                        if ( chNode.Name=="windowTop" ) Head.WindowTop=int.Parse(chNode.InnerText);
                        
                        // A date with a plus sign and no T at index 10 is split at it. The left part
                        // is parsed as GMT, and the right part is read as hhmm and taken off, so
                        // +0200 takes off 2 hours; a minus offset is added. The ISO test (a T at
                        // index 10, or a Z) comes before the minus test because ISO dates also
                        // contain minus signs; an ISO date keeps its Z or offset, so it is read as
                        // the instant it names.
                        // Text that fails every branch becomes the load time.
                        if ( chNode.Name=="dateCreated")
                        {
                            try 
                            {
                                if ( chNode.InnerText.IndexOf("+")!=-1 && chNode.InnerText.IndexOf("T")!=10)
                                    Head.DateCreated=DateTime.Parse(chNode.InnerText.Split('+')[0] + " GMT").Subtract(TimeSpan.ParseExact(chNode.InnerText.Split('+')[1].Trim(),"hhmm",null)); //dd MMM yyyy HH:mm:ss z
                                else if ( chNode.InnerText.IndexOf("T")==10 || chNode.InnerText.IndexOf("Z")!=-1)
                                    Head.DateCreated=DateTime.Parse(chNode.InnerText.Replace("T"," ").Trim());
                                else if ( chNode.InnerText.IndexOf("-")!=-1)
                                    Head.DateCreated=DateTime.Parse(chNode.InnerText.Split('-')[0] + " GMT").Add(TimeSpan.ParseExact(chNode.InnerText.Split('-')[1].Trim(),"hhmm",null));
                                else
                                   Head.DateCreated=DateTime.Parse(chNode.InnerText);
                            }
                            catch(Exception )
                            {
                                Head.DateCreated=DateTime.Now;
                            }
                        }
                        // Uses the same branches and the same fallback as dateCreated above,
                        // applied to DateModified.
                        if ( chNode.Name=="dateModified")
                        {
                            try
                            {
                                if ( chNode.InnerText.IndexOf("+")!=-1 && chNode.InnerText.IndexOf("T")!=10)
                                    Head.DateModified=DateTime.Parse(chNode.InnerText.Split('+')[0] + " GMT").Subtract(TimeSpan.ParseExact(chNode.InnerText.Split('+')[1].Trim(),"hhmm",null)); //dd MMM yyyy HH:mm:ss z
                                else if ( chNode.InnerText.IndexOf("T")==10 || chNode.InnerText.IndexOf("Z")!=-1)
                                    Head.DateModified=DateTime.Parse(chNode.InnerText.Replace("T"," ").Trim());
                                else if ( chNode.InnerText.IndexOf("-")!=-1)
                                    Head.DateModified=DateTime.Parse(chNode.InnerText.Split('-')[0] + " GMT").Add(TimeSpan.ParseExact(chNode.InnerText.Split('-')[1].Trim(),"hhmm",null));
                                else
                                    Head.DateModified=DateTime.Parse(chNode.InnerText);
                            }
                            catch(Exception )
                            {
                                Head.DateModified=DateTime.Now;
                            }
                        }
                    }
                }
                // Outlines are appended to _body, which is not cleared first.
                if ( node.Name=="body" )
                {
                    //process body
                    ProcessOutline(node,_body);
                }
            }
        }
        
        /// <summary>
        /// Copies outline elements under nod into col, depth first. Each outline's own children go
        /// into its NestedOutlines before it is added, so col keeps document order at every level.
        /// Children with other names, and text or comment nodes, are skipped along with everything
        /// beneath them.
        /// </summary>
        protected void ProcessOutline(System.Xml.XmlNode nod, OPMLOutlineCollection col)
        {
            
            foreach (System.Xml.XmlNode node in nod.ChildNodes )
            {
                if ( node.Name=="outline" )
                {
                    OPMLOutline oo=new OPMLOutline();
                    // A missing attribute keeps the OPMLOutline default, so Type stays rss unless
                    // the element gives one.
                    if ( node.Attributes["text"]!=null ) oo.Text=node.Attributes["text"].Value;
                    if ( node.Attributes["title"]!=null ) oo.Title=node.Attributes["title"].Value;
                    if ( node.Attributes["xmlUrl"]!=null ) oo.XmlUrl=node.Attributes["xmlUrl"].Value;
                    if ( node.Attributes["htmlUrl"]!=null ) oo.HtmlUrl=node.Attributes["htmlUrl"].Value;
                    if ( node.Attributes["description"]!=null ) oo.Description=node.Attributes["description"].Value;
                    if ( node.Attributes["language"]!=null ) oo.Language=node.Attributes["language"].Value;
                    if ( node.Attributes["type"]!=null ) oo.Type=node.Attributes["type"].Value;
                    // bool.Parse accepts true or false in any letter case. Any other text throws
                    // FormatException out of the load.
                    if ( node.Attributes["isComment"]!=null ) oo.IsComment=bool.Parse(node.Attributes["isComment"].Value);
                    if ( node.Attributes["isBreakpoint"]!=null ) oo.IsBreakpoint=bool.Parse(node.Attributes["isBreakpoint"].Value);
                    
                    // HasChildNodes is also true for whitespace-only content. The recursive call
                    // then finds no outline element and adds nothing.
                    if ( node.HasChildNodes )
                    {
                        ProcessOutline(node,oo.NestedOutlines);
                    }
                    
                    col.Add(oo);
                }
            }
        }
        
        /// <summary>
        /// Replaces whatever the response has buffered with the document as UTF-8 text/xml. The
        /// declaration is written by hand because PrepareXML adds no XmlDeclaration node, so
        /// InnerXml starts at the opml element.
        /// </summary>
        public void PublishOPML(System.Web.HttpResponse Response)
        {
            System.Xml.XmlDocument doc=PrepareXML();
            string sBaseXml="<?xml version=\"1.0\" encoding=\"utf-8\"?>\n";
            try
            {
                Response.Clear();
			    Response.ContentType = "text/xml"; 
			    Response.ContentEncoding = System.Text.Encoding.UTF8;
			    Response.Write(sBaseXml + doc.InnerXml);
			    Response.Flush();
            }
            catch( Exception ex)
            {
                doc=null;
                throw new Exception("Can't publish OPML. Error: " + ex.Message);
            }
            doc=null;
            
            // Page code after this call does not run. It is outside the try block, since under
            // ASP.NET it raises ThreadAbortException, which the catch would wrap.
            Response.End();
        }
        
        /// <summary>
        /// Builds a new XmlDocument on each call from the current Version, Head and Body. Head
        /// children are written in a fixed order, each only when its value differs from the
        /// OPMLHead default, so a window value of -1 is left out just like an unset one.
        /// </summary>
        protected System.Xml.XmlDocument PrepareXML()
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            
            System.Xml.XmlNode rootNode=doc.CreateNode(System.Xml.XmlNodeType.Element,"opml","");
            System.Xml.XmlNode opmlNode;
            System.Xml.XmlAttribute attr=(System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute,"version","");
            attr.InnerText=Version;
            rootNode.Attributes.Append(attr);
            doc.AppendChild(rootNode);
            
            rootNode=doc.CreateNode(System.Xml.XmlNodeType.Element,"head","");
            if ( Head.ExpansionState!="" )
            {
                opmlNode=doc.CreateNode(System.Xml.XmlNodeType.Element,"expansionState","");
                opmlNode.InnerText=Head.ExpansionState;
                rootNode.AppendChild(opmlNode);
            }
            
            if ( Head.OwnerEmail!="" )
            {
                opmlNode=doc.CreateNode(System.Xml.XmlNodeType.Element,"ownerEmail","");
                opmlNode.InnerText=Head.OwnerEmail;
                rootNode.AppendChild(opmlNode);
            }
            
            if ( Head.OwnerName!="" )
            {
                opmlNode=doc.CreateNode(System.Xml.XmlNodeType.Element,"ownerName","");
                opmlNode.InnerText=Head.OwnerName;
                rootNode.AppendChild(opmlNode);
            }
            
            if ( Head.Title!="" )
            {
                opmlNode=doc.CreateNode(System.Xml.XmlNodeType.Element,"title","");
                opmlNode.InnerText=Head.Title;
                rootNode.AppendChild(opmlNode);
            }
            
            if ( Head.VertScrollState!=-1 )
            {
                opmlNode=doc.CreateNode(System.Xml.XmlNodeType.Element,"vertScrollState","");
                opmlNode.InnerText=Head.VertScrollState.ToString();
                rootNode.AppendChild(opmlNode);
            }
            if ( Head.WindowBottom!=-1 )
            {
                opmlNode=doc.CreateNode(System.Xml.XmlNodeType.Element,"windowBottom","");
                opmlNode.InnerText=Head.WindowBottom.ToString();
                rootNode.AppendChild(opmlNode);
            }
            if ( Head.WindowLeft!=-1 )
            {
                opmlNode=doc.CreateNode(System.Xml.XmlNodeType.Element,"windowLeft","");
                opmlNode.InnerText=Head.WindowLeft.ToString();
                rootNode.AppendChild(opmlNode);
            }
            if ( Head.WindowRight!=-1 )
            {
                opmlNode=doc.CreateNode(System.Xml.XmlNodeType.Element,"windowRight","");
                opmlNode.InnerText=Head.WindowRight.ToString();
                rootNode.AppendChild(opmlNode);
            }
            if ( Head.WindowTop!=-1 )
            {
                opmlNode=doc.CreateNode(System.Xml.XmlNodeType.Element,"windowTop","");
                opmlNode.InnerText=Head.WindowTop.ToString();
                rootNode.AppendChild(opmlNode);
            }
            // Dates are written in the RFC 822 form, in GMT, whatever the machine's culture, and are
            // read back by ParseOPML.
            if ( Head.DateCreated!=System.DateTime.MinValue )
            {
                opmlNode=doc.CreateNode(System.Xml.XmlNodeType.Element,"dateCreated","");
                opmlNode.InnerText=Head.DateCreated.ToUniversalTime().ToString("r");
                rootNode.AppendChild(opmlNode);
            }
            if ( Head.DateModified!=System.DateTime.MinValue )
            {
                opmlNode=doc.CreateNode(System.Xml.XmlNodeType.Element,"dateModified","");
                opmlNode.InnerText=Head.DateModified.ToUniversalTime().ToString("r");
                rootNode.AppendChild(opmlNode);
            }
            // doc["opml"] finds the root appended above, and head is attached only after all its
            // children are built. rootNode is then reused for body.
            doc["opml"].AppendChild(rootNode);
            rootNode=doc.CreateNode(System.Xml.XmlNodeType.Element,"body","");
            PrepareOutlines(rootNode,Body,doc);
            doc["opml"].AppendChild(rootNode);
            return(doc);
        }
        
        /// <summary>
        /// Mirrors ProcessOutline: it writes one outline element per item, in collection order.
        /// Each string attribute is written only when non-empty, and the recursion into
        /// NestedOutlines finishes before the element is appended to Node.
        /// </summary>
        protected void PrepareOutlines(System.Xml.XmlNode Node, OPMLOutlineCollection col, System.Xml.XmlDocument doc)
        {
            foreach(OPMLOutline o in col)
            {
                System.Xml.XmlNode opmlNode=doc.CreateNode(System.Xml.XmlNodeType.Element,"outline","");
                System.Xml.XmlAttribute attr;
                if ( o.Description!="" )
                {
                    attr=(System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute,"description","");
                    attr.InnerText=o.Description;
                    opmlNode.Attributes.Append(attr);
                }
                if ( o.HtmlUrl!="" ) 
                {
                    attr=(System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute,"htmlUrl","");
                    attr.InnerText=o.HtmlUrl;
                    opmlNode.Attributes.Append(attr);
                }
                if ( o.Language!="" ) 
                {
                    attr=(System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute,"language","");
                    attr.InnerText=o.Language;
                    opmlNode.Attributes.Append(attr);
                }
                if ( o.Text!="" ) 
                {
                    attr=(System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute,"text","");
                    attr.InnerText=o.Text;
                    opmlNode.Attributes.Append(attr);
                }
                if ( o.Title!="" ) 
                {
                    attr=(System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute,"title","");
                    attr.InnerText=o.Title;
                    opmlNode.Attributes.Append(attr);
                }
                // Type defaults to rss, so it is written for every outline unless it has been set
                // to an empty string.
                if ( o.Type!="" ) 
                {
                    attr=(System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute,"type","");
                    attr.InnerText=o.Type;
                    opmlNode.Attributes.Append(attr);
                }
                if ( o.XmlUrl!="" ) 
                {
                    attr=(System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute,"xmlUrl","");
                    attr.InnerText=o.XmlUrl;
                    opmlNode.Attributes.Append(attr);
                }
                
                // The two flags appear only when true, as "True" from ToString, which bool.Parse
                // reads back on load. False is left to the default on load.
                if ( o.IsBreakpoint )
                {
                    attr=(System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute,"isBreakpoint","");
                    attr.InnerText=o.IsBreakpoint.ToString();
                    opmlNode.Attributes.Append(attr);
                }
                if ( o.IsComment )
                {
                    attr=(System.Xml.XmlAttribute)doc.CreateNode(System.Xml.XmlNodeType.Attribute,"isComment","");
                    attr.InnerText=o.IsComment.ToString();
                    opmlNode.Attributes.Append(attr);
                }
                
                if ( o.NestedOutlines.Count >0)
                {
                    PrepareOutlines(opmlNode,o.NestedOutlines,doc);
                }
                
                Node.AppendChild(opmlNode);
            }
        }
        
        /// <summary>
        /// Writes the document from PrepareXML to the path with XmlDocument.Save, replacing any
        /// existing file. Failures are rethrown with the save error message appended.
        /// </summary>
        public void SaveOPML(string sFileName)
        {
            System.Xml.XmlDocument doc=PrepareXML();
            try
            {
                doc.Save(sFileName);
            }
            catch( Exception ex)
            {
                doc=null;
                throw new Exception("Can't save OPML to file. Error : " + ex.Message);
            }
            doc=null;
        }
    }
    
    /// <summary>
    /// Holds the head fields of an OPMLDocument. The constructor sets the values PrepareXML treats
    /// as unset: empty strings, -1 for the scroll and window ints, and DateTime.MinValue for the
    /// dates. A field is therefore written only after something assigns it another value.
    /// </summary>
    [Serializable]
    public class OPMLHead
    {
        private string sTitle;
        private DateTime dtDateCreated;
        private DateTime dtDateModified;
        private string sOwnerName;
        private string sOwnerEmail;
        private string sExpansionState;
        private int iVertScrollState;
        private int iWindowTop;
        private int iWindowLeft;
        private int iWindowBottom;
        private int iWindowRight;

        public string Title
        {
            get { return sTitle;}
            set { sTitle=value;}
        }
        
        public DateTime DateCreated
        {
            get { return dtDateCreated;}
            set 
            { 
                try
                { 
                    dtDateCreated=value;
                }
                catch
                {
                    dtDateCreated=DateTime.Now;
                }
            }
        }
        public DateTime DateModified
        {
            get { return dtDateModified;}
            set 
            { 
                try
                {
                    dtDateModified=value;
                }
                catch
                {
                    dtDateModified=DateTime.Now;
                }
            }
        }
        public string OwnerName
        {
            get { return sOwnerName;}
            set { sOwnerName=value;}
        }
        public string OwnerEmail
        {
            get { return sOwnerEmail;}
            set { sOwnerEmail=value;}
        }
        public string ExpansionState
        {
            get { return sExpansionState;}
            set { sExpansionState=value;}
        }
        public int VertScrollState
        {
            get { return iVertScrollState;}
            set { iVertScrollState=value;}
        }
        public int WindowBottom
        {
            get { return iWindowBottom;}
            set { iWindowBottom=value;}
        }
        public int WindowLeft
        {
            get { return iWindowLeft;}
            set { iWindowLeft=value;}
        }
        public int WindowRight
        {
            get { return iWindowRight;}
            set { iWindowRight=value;}
        }
        public int WindowTop
        {
            get { return iWindowTop;}
            set { iWindowTop=value;}
        }

        public OPMLHead()
        {
            sTitle="";
            dtDateCreated=DateTime.MinValue;
            dtDateModified=DateTime.MinValue;
            sOwnerName="";
            sOwnerEmail="";
            sExpansionState="";
            iVertScrollState=-1;
            iWindowTop=-1;
            iWindowLeft=-1;
            iWindowBottom=-1;
            iWindowRight=-1;
        }
    }
    
    /// <summary>
    /// One outline entry. Type starts as rss, and NestedOutlines is created here and has no setter,
    /// so children are always added to this collection in place.
    /// </summary>
    [Serializable]
    public class OPMLOutline
    {
        private string sText;
        private string sType;
        private bool bIsComment;
        private bool bIsBreakpoint;
        private string sTitle;
        private string sDescription;
        private string sXmlUrl;
        private string sHtmlUrl;
        private string sLanguage;
        private OPMLOutlineCollection _child;

        public OPMLOutlineCollection NestedOutlines
        {
            get{ return _child;}
        }
        public bool IsComment
        {
            get {return bIsComment;}
            set {bIsComment=value;}
        }
        public bool IsBreakpoint
        {
            get {return bIsBreakpoint;}
            set {bIsBreakpoint=value;}
        }
        public string Text
        {
            get { return sText;}
            set { sText=value;}
        }
        public string Type
        {
            get { return sType;}
            set { sType=value;}
        }
        public string Title
        {
            get { return sTitle;}
            set { sTitle=value;}
        }
        public string Description
        {
            get { return sDescription;}
            set { sDescription=value;}
        }
        public string XmlUrl
        {
            get { return sXmlUrl;}
            set { sXmlUrl=value;}
        }
        public string HtmlUrl
        {
            get { return sHtmlUrl;}
            set { sHtmlUrl=value;}
        }
        public string Language
        {
            get { return sLanguage;}
            set { sLanguage=value;}
        }
        
        public OPMLOutline()
        {
            sText="";
            sType="rss";
            sTitle="";
            sDescription="";
            sXmlUrl="";
            sHtmlUrl="";
            sLanguage="";
            bIsBreakpoint=false;
            bIsComment=false;
            _child=new OPMLOutlineCollection();
        }
    }
    
    /// <summary>
    /// Typed wrapper over CollectionBase. Add returns the new index, and Remove, IndexOf and
    /// Contains match by reference, since OPMLOutline does not override Equals.
    /// </summary>
    [Serializable]
    public class OPMLOutlineCollection : CollectionBase
    {
        public OPMLOutline this[int index]
        {
            get { return((OPMLOutline)List[index]); }
            set { List[index] = value; }
        }
    
        public int Add(OPMLOutline value)
        {
            return(List.Add(value));
        }
    
        public int IndexOf(OPMLOutline value)
        {
            return(List.IndexOf(value));
        }
    
        public void Insert(int index, OPMLOutline value)
        {
            List.Insert(index, value);
        }
    
        public void Remove(OPMLOutline value)
        {
            List.Remove(value);
        }
    
        public bool Contains(OPMLOutline value)
        {
            return( List.Contains(value) );
        }
    }
}
