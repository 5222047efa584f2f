using System;

namespace PribeVex.Net.RSS
{
  /// <summary>
  /// Enclosure class
  /// </summary>
  [Serializable()]
  public class RSSEnclosure
  {

    private string url;
    private long length;
    private string type;

    /// <summary>
    /// Says where the enclosure is located, must be an http:// URL.
    /// </summary>
    public string URL
    {
      set { url = value; }
      get { return url; }
    }

    /// <summary>
    /// Says how big it is in bytes
    /// </summary>
    public long Length
    {
      set { length = value; }
      get { return length; }
    }

    /// <summary>
    /// Says what its type is, a standard MIME type.
    /// </summary>
    public string Type
    {
      set { type = value; }
      get { return type; }
    }

    /// <summary>
    /// A Length of -1 marks an unknown size. PrepareXML writes it unchanged.
    /// </summary>
    public RSSEnclosure()
    {
      URL = "";
      Length = -1;
      Type = "";
    }
  }
}
