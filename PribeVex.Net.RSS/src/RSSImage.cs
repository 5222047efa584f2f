using System;

namespace PribeVex.Net.RSS
{
  [Serializable()]
  public class RSSImage
  {
    private string url;
    private string title;
    private string link;
    private string description;
    private int width;
    private int height;

    /// <summary>
    /// URL of a GIF, JPEG or PNG image that represents the channel.
    /// </summary>
    public string URL
    {
      set { url = value; }
      get { return url; }
    }

    /// <summary>
    /// Describes the image, it's used in the ALT attribute of the HTML <img> tag when the channel is rendered in HTML.
    /// </summary>
    public string Title
    {
      set { title = value; }
      get { return title; }
    }

    /// <summary>
    /// The URL of the site, when the channel is rendered, the image is a link to the site. (Note, in practice the image <title> and <link> should have the same value as the channel's <title> and <link>.
    /// </summary>
    public string Link
    {
      set { link = value; }
      get { return link; }
    }

    /// <summary>
    /// Number, indicating the width of the image in pixels
    /// </summary>
    public int Width
    {
      set { width = value; }
      get { return width; }
    }

    /// <summary>
    /// Number, indicating the height of the image in pixels
    /// </summary>
    public int Height
    {
      set { height = value; }
      get { return height; }
    }

    /// <summary>
    /// Contains text that is included in the TITLE attribute of the link formed around the image in the HTML rendering.
    /// </summary>
    public string Description
    {
      set { description = value; }
      get { return description; }
    }

    /// <summary>
    /// An empty URL means no image, and PrepareXML then leaves out the image block. The defaults of
    /// 88 and 31 are used when a feed gives no width or height.
    /// </summary>
    public RSSImage()
    {
      URL = "";
      Title = "";
      Link = "";
      Width = 88;
      Height = 31;
      Description = "";
    }
  }
}
