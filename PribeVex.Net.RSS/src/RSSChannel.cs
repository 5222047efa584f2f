/*
 * Holds the fields of one RSS channel, with every member set in the constructor so none starts
 * null. Strings are empty and both dates are DateTime.MinValue. Cloud, image, text input,
 * categories and items each get a new empty object.
 */
using System;
using System.Collections;

namespace PribeVex.Net.RSS
{
	[Serializable]
	public class RSSChannel
	{
		private string title;
		private string link;
		private string description;
		private string language;
		private string copyrigth;
		private string managEditor;
		private string webmaster;
		private DateTime pubdate;
		private DateTime lastbuilddate;
		private string generator;
		private string docs;
		private RSSCloud cloud;
		private int ttl;
		private RSSImage image;
		private string rating;
		private RSSTextInput textinput;
		/// <summary>
		/// Keyed by English day name, Sunday to Saturday, each mapped to false. SkipDays has no
		/// setter, so callers change this table in place.
		/// </summary>
		private System.Collections.Hashtable skipdays;
		/// <summary>
		/// One flag per hour, indexed 0 to 23, all false at start. The SkipHours setter accepts an
		/// array of any length.
		/// </summary>
		private bool[] skiphours;
		private RSSCategoryCollection category;
		private RSSItemCollection items;

		public string Title
		{
			get{return(title);}
			set{title=value;}
		}
		public string Link
		{
			get{return(link);}
			set{link=value;}
		}
		public string Description
		{
			get{return(description);}
			set{description=value;}
		}
		public string Language
		{
			get{return(language);}
			set{language=value;}
		}
		public string Copyright
		{
			get{return(copyrigth);}
			set{copyrigth=value;}
		}
		public string ManagingEditor
		{
			get{return(managEditor);}
			set{managEditor=value;}
		}
		public string WebMaster
		{
			get{return(webmaster);}
			set{webmaster=value;}
		}
		public DateTime PubDate
		{
			get{return(pubdate);}
			set{pubdate=value;}
		}
		public DateTime LastBuildDate
		{
			get{return(lastbuilddate);}
			set{lastbuilddate=value;}
		}
		public string Generator
		{
			get{return(generator);}
			set{generator=value;}
		}
		public string Docs
		{
			get{return(docs);}
			set{docs=value;}
		}
		public RSSCloud Cloud
		{
			get{return(cloud);}
			set{cloud=value;}
		}
		public int TTL
		{
			get{return(ttl);}
			set{ttl=value;}
		}
		public RSSImage Image
		{
			get{return(image);}
			set{image=value;}
		}
		public string Rating
		{
			get{return(rating);}
			set{rating=value;}
		}
		public RSSTextInput TextInput
		{
			get{return(textinput);}
			set{textinput=value;}
		}
		public bool[] SkipHours
		{
			get{return(skiphours);}
			set{skiphours=value;}
		}
		public System.Collections.Hashtable SkipDays
		{
			get{return(skipdays);}
		}
		/// <summary>
		/// Category and Items have no setters, so the collections built in the constructor are the
		/// ones callers add to.
		/// </summary>
		public RSSCategoryCollection Category
		{
			get{return(category);}
		}
		public RSSItemCollection Items
		{
			get{return(items);}
		}
		public RSSChannel()
		{
			this.Title="";
			this.Link="";
			this.Description="";
			this.Language="";
			this.Copyright="";
			this.ManagingEditor="";
			this.WebMaster="";
			this.PubDate=DateTime.MinValue;
			this.LastBuildDate=DateTime.MinValue;
			this.Generator="";
			this.Docs="";
			this.Cloud=new RSSCloud();
			// TTL starts at -1, which no count of minutes can be.
			this.TTL=-1;
			this.Image=new RSSImage();
			this.Rating="";
			this.TextInput=new RSSTextInput();
			this.category=new RSSCategoryCollection();
			this.SkipHours=new bool[24];
			this.skipdays=new System.Collections.Hashtable();
			this.SkipDays.Add("Sunday",false);
			this.SkipDays.Add("Monday",false);
			this.SkipDays.Add("Tuesday",false);
			this.SkipDays.Add("Wednesday",false);
			this.SkipDays.Add("Thursday",false);
			this.SkipDays.Add("Friday",false);
			this.SkipDays.Add("Saturday",false);
			this.items=new RSSItemCollection();
		}
	}
}
