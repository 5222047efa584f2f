using System;

namespace PribeVex.Net.RSS
{
	/// <summary>
	/// Text input box of an RSS channel. Every field starts empty rather than null, and an empty
	/// Name leaves the textInput element out when the feed is written.
	/// </summary>
	[Serializable]
	public class RSSTextInput
	{
		private string description;
		private string link;
		private string name;
		private string title;

		public string Description
		{
			get{return(description);}
			set{description=value;}
		}
		public string Link
		{
			get{return(link);}
			set{link=value;}
		}
		public string Name
		{
			get{return(name);}
			set{name=value;}
		}
		public string Title
		{
			get{return(title);}
			set{title=value;}
		}
		public RSSTextInput()
		{
			Description="";
			Link="";
			Name="";
			Title="";
		}
	}
}
