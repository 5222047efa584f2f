using System;

namespace PribeVex.Net.RSS
{
	/// <summary>
	/// The RSS channel that an item came from: its URL and its title. Both start empty rather than
	/// null, and an empty URL leaves the source element out when the feed is written.
	/// </summary>
	[Serializable]
	public class RSSSource
	{
		private string url;
		private string _value;

		public string URL
		{
			get{return(url);}
			set{url=value;}
		}
		public string Value
		{
			get{return(_value);}
			set{_value=value;}
		}
		public RSSSource()
		{
			URL="";
			Value="";
		}
	}
}
