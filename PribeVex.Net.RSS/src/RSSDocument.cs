/*
 * Holds one feed as an RSSChannel and converts it between XML and the object model in both
 * directions. Load, LoadFile and LoadXMLString each build an XmlDocument and pass it to ParseRSS.
 * ParseRSS finds the channel, either under an rss root of any version or under rdf:RDF for RSS
 * 1.0, hands each channel child to ParseChannel and builds the RSSItem objects itself. SaveRSS and
 * PublishRSS go the other way through PrepareXML, which writes the channel's current state as a
 * new rss document. Parsing only appends to the channel's collections and overwrites scalar
 * fields, so loading twice into one instance accumulates items and categories.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Xml;
using System.Web;

namespace PribeVex.Net.RSS
{
  /// <summary>
  ///    <para>
  ///       A RSSDocument is a container representing a Syndication feed in RSS format (http://backend.userland.com/rss091)
  ///    </para>
  /// </summary>
  /// 
  [Serializable()]
  public class RSSDocument
  {
    /// <summary>
    /// Written verbatim as the rss version attribute. ParseRSS overwrites it with the source's
    /// version attribute, or with "1.0" for an rdf:RDF feed.
    /// </summary>
    private string version;
    /// <summary>
    /// Created once in the constructor and never replaced. The read-only Channel property hands out
    /// this same instance, so every load and edit works on it.
    /// </summary>
    private RSSChannel channel;

    /// <summary>
    /// The version attribute can be overriden to be set to RSS 0.91, 0.92, 0.93 or 2.0
    /// </summary>
    public string Version
    {
      set { version = value; }
      get { return version; }
    }

    /// <summary>
    /// Get to RSSChannel entity. Whith RSSChannel you can set all properties for channel defined in RSS
    /// </summary>
    public RSSChannel Channel { get { return channel; } }


    /// <summary>
    /// Default contructor.
    /// </summary>
    public RSSDocument()
    {
      // Every construction runs the trial check first, so once the check fails a new RSSDocument
      // throws before any field is set.
      Lic.CheckLic();
      Version = "";
      channel = new RSSChannel();
    }

    /// <summary>
    /// PrepareXML transform RSSDocument properties into XML document
    /// </summary>
    /// <returns>Return XML document</returns>
    protected XmlDocument PrepareXML()
    {
      // No XmlDeclaration node is ever added, so the document's InnerXml starts at the rss
      // element; PublishRSS writes its own declaration for that reason.
      XmlDocument doc = new XmlDocument();

      XmlNode root = doc.CreateNode(XmlNodeType.Element, "rss", "");
      XmlAttribute version = (XmlAttribute)doc.CreateNode(XmlNodeType.Attribute, "version", "");
      // Version is empty unless it was set or loaded, and in that case the output carries an empty
      // version attribute.
      version.InnerText = Version;
      root.Attributes.Append(version);
      doc.AppendChild(root);
      // From here on, root is the channel element rather than rss. The rss element stays reachable
      // through doc["rss"], where the finished channel is attached at the end.
      root = doc.CreateNode(XmlNodeType.Element, "channel", "");
      XmlNode node = doc.CreateNode(XmlNodeType.Element, "title", "");
      node.InnerText = Channel.Title;
      root.AppendChild(node);

      node = doc.CreateNode(XmlNodeType.Element, "link", "");
      node.InnerText = Channel.Link;
      root.AppendChild(node);

      node = doc.CreateNode(XmlNodeType.Element, "description", "");
      node.InnerText = Channel.Description;
      root.AppendChild(node);

      node = doc.CreateNode(XmlNodeType.Element, "language", "");
      node.InnerText = Channel.Language;
      root.AppendChild(node);

      node = doc.CreateNode(XmlNodeType.Element, "copyright", "");
      node.InnerText = Channel.Copyright;
      root.AppendChild(node);

      // -1 marks an unset time-to-live, so no ttl element is written. Any other value, zero
      // included, is written as its number.
      if (Channel.TTL != -1)
      {
        node = doc.CreateNode(XmlNodeType.Element, "ttl", "");
        node.InnerText = Channel.TTL.ToString();
        root.AppendChild(node);
      }

      node = doc.CreateNode(XmlNodeType.Element, "managingEditor", "");
      node.InnerText = Channel.ManagingEditor;
      root.AppendChild(node);

      node = doc.CreateNode(XmlNodeType.Element, "webMaster", "");
      node.InnerText = Channel.WebMaster;
      root.AppendChild(node);

      node = doc.CreateNode(XmlNodeType.Element, "generator", "");
      node.InnerText = Channel.Generator;
      root.AppendChild(node);

      node = doc.CreateNode(XmlNodeType.Element, "docs", "");
      node.InnerText = Channel.Docs;
      root.AppendChild(node);

      node = doc.CreateNode(XmlNodeType.Element, "rating", "");
      node.InnerText = Channel.Rating;
      root.AppendChild(node);

      // DateTime.MinValue means unset for both channel dates and item dates. Such a date produces
      // no element at all rather than a year-one timestamp.
      if (Channel.PubDate != DateTime.MinValue)
      {
        node = doc.CreateNode(XmlNodeType.Element, "pubDate", "");
        // Written in the RFC 822 form that feeds use, in GMT, whatever the machine's culture;
        // lastBuildDate and item dates are written the same way.
        node.InnerText = Channel.PubDate.ToUniversalTime().ToString("r");
        root.AppendChild(node);
      }

      if (Channel.LastBuildDate != DateTime.MinValue)
      {
        node = doc.CreateNode(XmlNodeType.Element, "lastBuildDate", "");
        node.InnerText = Channel.LastBuildDate.ToUniversalTime().ToString("r");
        root.AppendChild(node);
      }

      // The cloud element is written only when RegisterProcedure is non-empty, and then all five
      // attributes go out even if the others are empty.
      if (!(Channel.Cloud.RegisterProcedure.Equals("")))
      {
        node = doc.CreateNode(XmlNodeType.Element, "cloud", "");

        XmlAttribute attr = (XmlAttribute)doc.CreateNode(XmlNodeType.Attribute, "domain", "");
        attr.InnerText = Channel.Cloud.Domain;
        node.Attributes.Append(attr);
        attr = (XmlAttribute)doc.CreateNode(XmlNodeType.Attribute, "port", "");
        attr.InnerText = Channel.Cloud.Port;
        node.Attributes.Append(attr);
        attr = (XmlAttribute)doc.CreateNode(XmlNodeType.Attribute, "path", "");
        attr.InnerText = Channel.Cloud.Path;
        node.Attributes.Append(attr);
        attr = (XmlAttribute)doc.CreateNode(XmlNodeType.Attribute, "registerProcedure", "");
        attr.InnerText = Channel.Cloud.RegisterProcedure;
        node.Attributes.Append(attr);
        attr = (XmlAttribute)doc.CreateNode(XmlNodeType.Attribute, "protocol", "");
        attr.InnerText = Channel.Cloud.Protocol;
        node.Attributes.Append(attr);
        root.AppendChild(node);
      }
      // A non-empty image URL gates the whole image block. Once the block is written, width and
      // height always go out as numbers, including the constructor defaults.
      if (!(Channel.Image.URL.Equals("")))
      {
        node = doc.CreateNode(XmlNodeType.Element, "image", "");

        XmlNode subnode = doc.CreateNode(XmlNodeType.Element, "url", "");
        subnode.InnerText = Channel.Image.URL;
        node.AppendChild(subnode);
        subnode = doc.CreateNode(XmlNodeType.Element, "title", "");
        subnode.InnerText = Channel.Image.Title;
        node.AppendChild(subnode);
        subnode = doc.CreateNode(XmlNodeType.Element, "link", "");
        subnode.InnerText = Channel.Image.Link;
        node.AppendChild(subnode);
        subnode = doc.CreateNode(XmlNodeType.Element, "width", "");
        subnode.InnerText = Channel.Image.Width.ToString();
        node.AppendChild(subnode);
        subnode = doc.CreateNode(XmlNodeType.Element, "height", "");
        subnode.InnerText = Channel.Image.Height.ToString();
        node.AppendChild(subnode);
        subnode = doc.CreateNode(XmlNodeType.Element, "description", "");
        subnode.InnerText = Channel.Image.Description;
        node.AppendChild(subnode);
        root.AppendChild(node);
      }
      // TextInput.Name decides whether the block is written. Its fields go out as child elements,
      // as ParseChannel reads them back.
      if (!(Channel.TextInput.Name.Equals("")))
      {
        node = doc.CreateNode(XmlNodeType.Element, "textInput", "");
        XmlNode subnode = doc.CreateNode(XmlNodeType.Element, "description", "");
        subnode.InnerText = Channel.TextInput.Description;
        node.AppendChild(subnode);
        subnode = doc.CreateNode(XmlNodeType.Element, "link", "");
        subnode.InnerText = Channel.TextInput.Link;
        node.AppendChild(subnode);
        subnode = doc.CreateNode(XmlNodeType.Element, "name", "");
        subnode.InnerText = Channel.TextInput.Name;
        node.AppendChild(subnode);
        subnode = doc.CreateNode(XmlNodeType.Element, "title", "");
        subnode.InnerText = Channel.TextInput.Title;
        node.AppendChild(subnode);
        root.AppendChild(node);
      }
      if (Channel.Category.Count > 0)
      {
        for (int i = 0; i < Channel.Category.Count; i++)
        {
          node = doc.CreateNode(XmlNodeType.Element, "category", "");
          // Channel categories always carry a domain attribute, empty when Domain is empty; item
          // categories below omit it in that case.
          XmlAttribute attr = (XmlAttribute)doc.CreateNode(XmlNodeType.Attribute, "domain", "");
          attr.InnerText = Channel.Category[i].Domain;
          node.Attributes.Append(attr);
          node.InnerText = Channel.Category[i].Value;
          root.AppendChild(node);
        }
      }
      // skipDays and skipHours are always written, as empty elements when nothing is marked.
      node = doc.CreateNode(XmlNodeType.Element, "skipDays", "");
      IDictionaryEnumerator en = Channel.SkipDays.GetEnumerator();
      while (en.MoveNext())
      {
        // SkipDays is enumerated as a dictionary from day name to bool. Only keys whose value is
        // true produce a day element, in the order the enumerator yields them.
        if ((bool)en.Value)
        {
          XmlNode subnode = doc.CreateNode(XmlNodeType.Element, "day", "");
          subnode.InnerText = (string)en.Key;
          node.AppendChild(subnode);
        }
      }
      root.AppendChild(node);
      node = doc.CreateNode(XmlNodeType.Element, "skipHours", "");
      // The array index is the hour: a true at index 7 writes an hour element with the text 7.
      for (int i = 0; i < Channel.SkipHours.Length; i++)
      {
        if (Channel.SkipHours[i])
        {
          XmlNode subnode = doc.CreateNode(XmlNodeType.Element, "hour", "");
          subnode.InnerText = i.ToString();
          node.AppendChild(subnode);
        }
      }
      root.AppendChild(node);
      // Each item's children go out in a fixed order: author, categories, comments, description,
      // guid, link, title, enclosures, then the optional pubDate and source. Author, comments,
      // description, guid, link and title are written even when empty.
      foreach (RSSItem item in Channel.Items)
      {
        node = doc.CreateNode(XmlNodeType.Element, "item", "");
        XmlNode n = doc.CreateNode(XmlNodeType.Element, "author", "");
        n.InnerText = item.Author;
        node.AppendChild(n);
        foreach (RSSCategory cat in item.Category)
        {
          n = doc.CreateNode(XmlNodeType.Element, "category", "");
          if (!cat.Domain.Equals(""))
          {
            XmlAttribute attr = (XmlAttribute)doc.CreateNode(XmlNodeType.Attribute, "domain", "");
            attr.InnerText = cat.Domain;
            n.Attributes.Append(attr);
          }
          n.InnerText = cat.Value;
          node.AppendChild(n);
        }
        n = doc.CreateNode(XmlNodeType.Element, "comments", "");
        n.InnerText = item.Comments;
        node.AppendChild(n);
        n = doc.CreateNode(XmlNodeType.Element, "description", "");
        n.InnerText = item.Description;
        node.AppendChild(n);
        n = doc.CreateNode(XmlNodeType.Element, "guid", "");
        n.InnerText = item.GUID;
        node.AppendChild(n);
        n = doc.CreateNode(XmlNodeType.Element, "link", "");
        n.InnerText = item.Link;
        node.AppendChild(n);
        n = doc.CreateNode(XmlNodeType.Element, "title", "");
        n.InnerText = item.Title;
        node.AppendChild(n);
        foreach (RSSEnclosure enclosure in item.Enclosure)
        {
          n = doc.CreateNode(XmlNodeType.Element, "enclosure", "");
          XmlAttribute attr = (XmlAttribute)doc.CreateNode(XmlNodeType.Attribute, "length", "");
          // Length is written as it stands, so an enclosure that kept its default of -1 gets a
          // length of "-1".
          attr.InnerText = enclosure.Length.ToString();
          n.Attributes.Append(attr);
          attr = (XmlAttribute)doc.CreateNode(XmlNodeType.Attribute, "url", "");
          attr.InnerText = enclosure.URL;
          n.Attributes.Append(attr);
          attr = (XmlAttribute)doc.CreateNode(XmlNodeType.Attribute, "type", "");
          attr.InnerText = enclosure.Type;
          n.Attributes.Append(attr);
          node.AppendChild(n);
        }
        if (item.PubDate != DateTime.MinValue)
        {
          n = doc.CreateNode(XmlNodeType.Element, "pubDate", "");
          n.InnerText = item.PubDate.ToUniversalTime().ToString("r");
          node.AppendChild(n);
        }
        // An empty Source.URL, which is the default set by RSSItem's constructor, means no source
        // element is written.
        if (!(item.Source.URL.Equals("")))
        {
          n = doc.CreateNode(XmlNodeType.Element, "source", "");
          XmlAttribute attr = (XmlAttribute)doc.CreateNode(XmlNodeType.Attribute, "url", "");
          attr.InnerText = item.Source.URL;
          n.Attributes.Append(attr);
          n.InnerText = item.Source.Value;
          node.AppendChild(n);
        }
        root.AppendChild(node);
      }
      // Attaches the channel under rss only after all of its children are in place.
      doc["rss"].AppendChild(root);
      return doc;
    }

    /// <summary>
    /// ParseChannel is used internally to parse the RSS channel XML node into object model
    /// </summary>
    /// <param name="Node"></param>
    protected void ParseChannel(XmlNode Node)
    {
      // Called once per channel child element. Each test is independent, so a node matching none
      // of the names, such as item, is ignored here. A repeated element overwrites the earlier
      // value, except category, which appends.
      if (Node.Name == "title") Channel.Title = Node.InnerText;
      if (Node.Name == "link") Channel.Link = Node.InnerText;
      if (Node.Name == "description") Channel.Description = Node.InnerText;
      if (Node.Name == "language") Channel.Language = Node.InnerText;
      // dc:rights fills the same field. Name is the qualified name, so the prefix must be
      // literally dc.
      if ((Node.Name == "copyright") || (Node.Name == "dc:rights")) Channel.Copyright = Node.InnerText;
      // Non-numeric ttl text makes Int32.Parse throw. For an rss feed this call is outside
      // ParseRSS's try block, so that exception propagates out of the load unwrapped.
      if (Node.Name == "ttl") Channel.TTL = Int32.Parse(Node.InnerText);
      if (Node.Name == "managingEditor") Channel.ManagingEditor = Node.InnerText;
      if (Node.Name == "webMaster") Channel.WebMaster = Node.InnerText;
      if (Node.Name == "category")
      {
        RSSCategory cat = new RSSCategory();
        if (Node.Attributes["domain"] != null)
          cat.Domain = Node.Attributes["domain"].InnerText;
        cat.Value = Node.InnerText;
        Channel.Category.Add(cat);
      }
      if (Node.Name == "pubDate")
      {
        try
        {
          // Handles RFC 822 numeric offsets by hand: the text before the sign is parsed as GMT and
          // the hhmm offset is then applied. Example: "... 12:00:00 +0200" parses as 12:00 GMT,
          // and subtracting two hours gives 10:00 GMT; "-0500" would instead add five hours,
          // giving 17:00 GMT. DateTime.Parse returns the result as local time.
          if (Node.InnerText.IndexOf("+") != -1)
          {
            Channel.PubDate =
            DateTime.Parse(Node.InnerText.Split('+')[0] + " GMT").Subtract(TimeSpan.ParseExact(Node.InnerText.Split('+')[1].Trim(), "hhmm", null));
          }
          else if (Node.InnerText.IndexOf("-") != -1)
          {
            // Only the piece after the first hyphen is read as the offset. With an ISO-style date
            // that piece is not hhmm, so ParseExact throws and the catch below applies.
            Channel.PubDate =
            DateTime.Parse(Node.InnerText.Split('-')[0] + " GMT").Add(TimeSpan.ParseExact(Node.InnerText.Split('-')[1].Trim(), "hhmm", null));
          }
          else
          {
            // Text with no numeric offset, for example text ending in GMT, is left entirely to
            // DateTime.Parse.
            Channel.PubDate = DateTime.Parse(Node.InnerText);
          }
        }
        catch (Exception)
        {
          // Any parse failure records the moment of loading instead of rejecting the feed, so an
          // unreadable date looks like a current one.
          Channel.PubDate = DateTime.Now;
        }
      }
      // Uses the same three-way parse as pubDate above, with the same fallback to the current
      // time.
      if (Node.Name == "lastBuildDate")
      {
        try
        {
          if (Node.InnerText.IndexOf("+") != -1)
          {
            Channel.LastBuildDate =
            DateTime.Parse(Node.InnerText.Split('+')[0] + " GMT").Subtract(TimeSpan.ParseExact(Node.InnerText.Split('+')[1].Trim(), "hhmm", null));
          }
          else if (Node.InnerText.IndexOf("-") != -1)
          {
            Channel.LastBuildDate =
            DateTime.Parse(Node.InnerText.Split('-')[0] + " GMT").Add(TimeSpan.ParseExact(Node.InnerText.Split('-')[1].Trim(), "hhmm", null));
          }
          else
          {
            Channel.LastBuildDate = DateTime.Parse(Node.InnerText);
          }
        }
        catch (Exception)
        {
          Channel.LastBuildDate = DateTime.Now;
        }
      }
      if (Node.Name == "generator") Channel.Generator = Node.InnerText;
      if (Node.Name == "docs") Channel.Docs = Node.InnerText;
      if (Node.Name == "rating") Channel.Rating = Node.InnerText;
      // Each of the five attributes must be present. A missing one makes the indexer return null,
      // and the InnerText access then throws.
      if (Node.Name == "cloud")
      {
        Channel.Cloud.Domain = Node.Attributes["domain"].InnerText;
        Channel.Cloud.Port = Node.Attributes["port"].InnerText;
        Channel.Cloud.Path = Node.Attributes["path"].InnerText;
        Channel.Cloud.RegisterProcedure = Node.Attributes["registerProcedure"].InnerText;
        Channel.Cloud.Protocol = Node.Attributes["protocol"].InnerText;
      }
      if (Node.Name == "image")
      {
        // RSS 1.0 gives the image location as an rdf:resource attribute. A url child, read next,
        // takes precedence when both exist.
        if (Node.Attributes["rdf:resource"] != null)
        {
          Channel.Image.URL = Node.Attributes["rdf:resource"].InnerText;
        }
        if (Node["url"] != null)
        {
          Channel.Image.URL = Node["url"].InnerText;
        }
        if (Node["title"] != null)
        {
          Channel.Image.Title = Node["title"].InnerText;
        }
        if (Node["link"] != null)
        {
          Channel.Image.Link = Node["link"].InnerText;
        }
        if (Node["width"] != null)
        {
          // Width and height must be integer text; anything else makes Int32.Parse throw.
          Channel.Image.Width = Int32.Parse(Node["width"].InnerText);
        }
        if (Node["height"] != null)
        {
          Channel.Image.Height = Int32.Parse(Node["height"].InnerText);
        }
        if (Node["description"] != null)
        {
          Channel.Image.Description = Node["description"].InnerText;
        }
      }
      if (Node.Name == "textInput")
      {
        if (Node["description"] != null)
        {
          Channel.TextInput.Description = Node["description"].InnerText;
        }
        if (Node["link"] != null)
        {
          Channel.TextInput.Link = Node["link"].InnerText;
        }
        if (Node["name"] != null)
        {
          Channel.TextInput.Name = Node["name"].InnerText;
        }
        if (Node["title"] != null)
        {
          Channel.TextInput.Title = Node["title"].InnerText;
        }
      }
      if (Node.Name == "skipDays")
      {
        foreach (XmlNode node in Node.ChildNodes)
        {
          if (node.Name == "day")
          {
            // Any day text is accepted as a key and marked true, so PrepareXML writes it back
            // unchanged.
            Channel.SkipDays[node.InnerText] = true;
          }
        }
      }
      if (Node.Name == "skipHours")
      {
        foreach (XmlNode node in Node.ChildNodes)
        {
          if (node.Name == "hour")
          {
            // The hour text is used directly as an index into SkipHours. Non-numeric text or a
            // value outside the array's bounds throws.
            Channel.SkipHours[Int32.Parse(node.InnerText)] = true;
          }
        }
      }
    }

    /// <summary>
    /// ParseRSS will parse XML document from RSS and save it model in RSSDocument
    /// </summary>
    /// <param name="doc"></param>
    protected void ParseRSS(XmlDocument doc)
    {
      XmlNode topNode;
      try
      {
        // The indexer matches on the qualified name, so only a root literally named rdf:RDF is
        // treated as RSS 1.0.
        if (doc["rdf:RDF"] != null)
        {
          Version = "1.0";
          // In RSS 1.0 the channel element holds only channel metadata. It is parsed here, inside
          // the try, so any failure in ParseChannel becomes the generic format error.
          topNode = doc["rdf:RDF"]["channel"];
          foreach (XmlNode Node in topNode)
          {
            ParseChannel(Node);
          }
          // RSS 1.0 items are siblings of channel under rdf:RDF, so the item loop below walks the
          // root rather than the channel.
          topNode = doc["rdf:RDF"];
        }
        else
        {
          // A missing rss root or version attribute throws here and is reported as the format
          // error below.
          Version = doc["rss"].Attributes["version"].InnerText;
          topNode = doc["rss"]["channel"];
        }
      }
      catch (Exception)
      {
        // Replaces the original exception, so its type and message are lost.
        throw new Exception("Resource return response not in RSS format");
      }

      foreach (XmlNode Node in topNode)
      {
        // Channel children of an rss feed go through ParseChannel here. For RSS 1.0 that already
        // happened above, so root children are skipped for channel fields.
        if (doc["rdf:RDF"] == null)
        {
          ParseChannel(Node);
        }
        // Each item element becomes a new RSSItem appended to Channel.Items; items already in the
        // list are kept.
        if (Node.Name == "item")
        {
          RSSItem itm = new RSSItem();
          foreach (XmlNode node1 in Node.ChildNodes)
          {
            // dc:creator is also treated as the author. If both elements appear, the later one in
            // document order wins.
            if ((node1.Name == "author") || (node1.Name == "dc:creator")) itm.Author = node1.InnerText;
            if (node1.Name == "category")
            {
              RSSCategory cat = new RSSCategory();
              if (node1.Attributes["domain"] != null) cat.Domain = node1.Attributes["domain"].InnerText;
              cat.Value = node1.InnerText;
              itm.Category.Add(cat);
            }
            if (node1.Name == "comments") itm.Comments = node1.InnerText;
            if (node1.Name == "description") itm.Description = node1.InnerText;
            // An enclosure element without attributes is skipped. Otherwise url is required and a
            // missing one throws, while length and type are optional and keep their defaults of -1
            // and "".
            if ((node1.Name == "enclosure") && (node1.Attributes.Count > 0))
            {
              RSSEnclosure enc = new RSSEnclosure();
              if (node1.Attributes["length"] != null) enc.Length = Int64.Parse(node1.Attributes["length"].InnerText);
              enc.URL = node1.Attributes["url"].InnerText;
              if (node1.Attributes["type"] != null) enc.Type = node1.Attributes["type"].InnerText;
              itm.Enclosure.Add(enc);
            }
            if (node1.Name == "guid") itm.GUID = node1.InnerText;
            if (node1.Name == "link") itm.Link = node1.InnerText;
            if ((node1.Name == "pubDate") || (node1.Name == "dc:date"))
            {
              try
              {
                // Item dates also accept W3C/ISO text, as used by dc:date, recognised by a T at
                // index 10, right after a yyyy-MM-dd date. Branch order matters. An ISO date with
                // a +hh:mm offset is kept out of this first branch, because its hhmm ParseExact
                // can't read hh:mm. The ISO branch also comes before the hyphen branch, which
                // would split the date itself.
                if (node1.InnerText.IndexOf("+") != -1 && node1.InnerText.IndexOf("T") != 10)
                {
                  itm.PubDate =
                  DateTime.Parse(node1.InnerText.Split('+')[0] + " GMT").Subtract(TimeSpan.ParseExact(node1.InnerText.Split('+')[1].Trim(), "hhmm", null));
                }
                else if (node1.InnerText.IndexOf("T") == 10 || node1.InnerText.IndexOf("Z") != -1)
                {
                  // Replacing T with a space leaves any Z or numeric offset for DateTime.Parse to
                  // apply.
                  itm.PubDate = DateTime.Parse((node1.InnerText.Replace("T", " ").Trim()));
                }
                else  if (node1.InnerText.IndexOf("-") != -1)
                {
                  itm.PubDate =
                  DateTime.Parse(node1.InnerText.Split('-')[0] + " GMT").Add(TimeSpan.ParseExact(node1.InnerText.Split('-')[1].Trim(), "hhmm", null));
                }
                else
                {
                  itm.PubDate = DateTime.Parse(node1.InnerText);
                }
              }
              catch (Exception)
              {
                // As with channel dates, an unparseable value becomes the current time rather than
                // an error.
                itm.PubDate = DateTime.Now;
              }
           }
            // A source element needs at least one attribute and then requires url; the element's
            // text becomes Value.
            if ((node1.Name == "source") && (node1.Attributes.Count > 0))
            {
              RSSSource src = new RSSSource();
              src.URL = node1.Attributes["url"].InnerText;
              src.Value = node1.InnerText;
              itm.Source = src;
            }
            if (node1.Name == "title") itm.Title = node1.InnerText;
          }
          Channel.Items.Add(itm);
        }
      }
    }

    /// <summary>
    /// Load Syndication feed from URL
    /// </summary>
    /// <param name="URL">Mandatory parameter is URI from where we like load or refresh the syndication feed.</param>
    public void Load(string URL)
    {
      XmlDocument doc = new XmlDocument();
      // With no resolver set, the parser does not fetch any external DTDs or entities that the
      // feed references.
      doc.XmlResolver = null;
      WebClient wc = new WebClient();
      MemoryStream ms;
      try
      {
        // The whole response body is downloaded into memory before parsing. Any download failure
        // is replaced by the generic message below, and the WebClient is disposed in finally on
        // both paths.
        ms = new MemoryStream(wc.DownloadData(URL));
      }
      catch (Exception)
      {
        throw new Exception("Can't receive resource data from URL");
      }
      finally
      {
        wc.Dispose();
      }
      try
      {
        // XmlDocument.Load on a stream detects the encoding from a byte order mark or from the XML
        // declaration.
        doc.Load(ms);
      }
      catch (Exception)
      {
        doc = null;
        throw new Exception("Can't format XML from resource data");
      }
      ParseRSS(doc);
      doc = null;
    }

    /// <summary>
    /// Load Syndication feed from disk file
    /// </summary>
    /// <param name="sFileName">Mandatory parameter is path to file where syndication feed is stored. This must be parsed RSS document at object model</param>
    public void LoadFile(string sFileName)
    {
      XmlDocument doc = new XmlDocument();
      doc.XmlResolver = null;
      // A missing file gets its own message. Other read and parse errors are reported with the
      // parser's message appended.
      if (!File.Exists(sFileName))
      {
        throw new Exception("RSS file not found");
      }
      try
      {
        doc.Load(sFileName);
      }
      catch (Exception e)
      {
        doc = null;
        throw new Exception("Can't format XML from resource data. XML Error: " + e.Message);
      }
      ParseRSS(doc);
      doc = null;
    }

    /// <summary>
    /// Parses feed XML already held in a string, with the same resolver setting and error wrapping
    /// as LoadFile, then fills the channel through ParseRSS.
    /// </summary>
    public void LoadXMLString(string sXML)
    {
      XmlDocument doc = new XmlDocument();
      doc.XmlResolver = null;
      try
      {
        doc.LoadXml(sXML);
      }
      catch (Exception e)
      {
        doc = null;
        throw new Exception("Can't format XML from resource data. XML Error: " + e.Message);
      }
      ParseRSS(doc);
      doc = null;
    }

    /// <summary>
    /// Save Syndication feed into disk file
    /// </summary>
    /// <param name="sFileName">File path where our loaded or created syndication feed will be stored.</param>
    public void SaveRSS(string sFileName)
    {
      // PrepareXML builds a fresh document from the channel's current state on each call. Write
      // errors are rethrown with their original message appended.
      System.Xml.XmlDocument doc = PrepareXML();
      try
      {
        doc.Save(sFileName);
      }
      catch (Exception e)
      {
        doc = null;
        throw new Exception("Can't save RSS to file. Error : " + e.Message);
      }
      doc = null;
    }

    /// <summary>
    /// Send HTTP output syndication feed
    /// </summary>
    public void PublishRSS(HttpResponse Response)
    {
      XmlDocument doc = PrepareXML();
      // PrepareXML's document has no declaration, so one is prefixed by hand. It names utf-8 to
      // match ContentEncoding below.
      string sBaseXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n";

      try
      {
        // Clear discards any output already buffered for this response, so the feed makes up the
        // whole body.
        Response.Clear();
        Response.ContentType = "text/xml";
        Response.ContentEncoding = System.Text.Encoding.UTF8;
        Response.Write(sBaseXml + doc.InnerXml);
        Response.Flush();
      }
      catch (Exception e)
      {
        doc = null;
        throw new Exception("Can't publish RSS. Error: " + e.Message);
      }
      doc = null;
      // Response.End stops the rest of the request. Under ASP.NET it raises
      // ThreadAbortException, so it is called outside the try block, whose catch would wrap it.
      Response.End();
    }
  }
}
