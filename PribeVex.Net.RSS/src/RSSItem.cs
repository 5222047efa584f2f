using System;

namespace PribeVex.Net.RSS
{
  [Serializable()]
  public class RSSItem
  {
    /// <summary>
    /// Private fields used for storing data from each of the tags
    /// </summary>
    private string title;
    private string link; // - The URL of the item.
    private string description; // - The item synopsis.
    private string author; // - Email address of the author of the item.
    private RSSCategoryCollection category = null; // - Specifies one or more categories that the item belongs to.

    private string comments; // - URL of a page for comments relating to the item.

    private RSSEnclosureCollection enclosure = null; // - Describes a media object that is attached to the item.

    private string guid; // - A string that uniquely identifies the item.
    private DateTime pubDate; // - Indicates when the item was published
    private RSSSource source; // - The RSS channel that the item came from.

    /// <summary>
    /// Title 
    /// </summary>
    public string Title
    {
      set { title = value; }
      get { return title; }
    }

    /// <summary>
    /// Url of a web page
    /// </summary>
    public string Link 
    {
      set { link = value; }
      get { return link; }
    }

    /// <summary>
    /// The item synopsis.
    /// </summary>
    public string Description
    {
      set { description = value; }
      get { return description; }
    }

    public string Author
    {
      set { author = value; }
      get { return author; }
    }

    public RSSCategoryCollection Category { get { return category; } }


    public string Comments
    {
      set { comments = value; }
      get { return comments; }
    }

    public RSSEnclosureCollection Enclosure { get { return enclosure; } }

    public string GUID
    {
      set { guid = value; }
      get { return guid; }
    }

    public RSSSource Source
    {
      set { source = value; }
      get { return source; }
    }

    public DateTime PubDate
    {
      // Assigning a DateTime cannot throw, so the catch branch never runs.
      set
      {
        try
        {
          pubDate = value;
        }
        catch
        {
          pubDate = DateTime.Now;
        }
      }
      get { return pubDate; }
    }

    /// <summary>
    /// Everything starts as empty strings and empty collections so that PrepareXML can call Equals
    /// and iterate without null checks. PubDate MinValue means unset.
    /// </summary>
    public RSSItem()
    {
      Title = "";
      Link = "";
      Description = "";
      Author = "";
      category = new RSSCategoryCollection();
      Comments = "";
      enclosure = new RSSEnclosureCollection();
      GUID = "";
      Source = new RSSSource();
      PubDate = DateTime.MinValue;
    }
  }
}
