using System;
using System.Collections;

namespace PribeVex.Net.RSS
{
	/// <summary>
	/// The items of an RSS channel, in feed order.
	/// </summary>
	[Serializable]
	public class RSSItemCollection:CollectionBase
	{
		public RSSItem this[int index]
		{
			get{return((RSSItem)List[index]);}
		}
		public int Add(RSSItem value)
		{
			return(List.Add(value));
		}
	}
}
