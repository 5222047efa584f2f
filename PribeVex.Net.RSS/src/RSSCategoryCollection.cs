/*
 * Defines a category as a domain and value pair, both empty by default, and the typed
 * CollectionBase list of them that RSSChannel exposes as Category.
 */
using System;
using System.Collections;

namespace PribeVex.Net.RSS
{
	[Serializable]
	public class RSSCategory
	{
		private string domain;
		private string _value;

		public string Domain
		{
			get{return(domain);}
			set{domain=value;}
		}
		public string Value
		{
			get{return(_value);}
			set{_value=value;}
		}
		public RSSCategory()
		{
			this.Domain="";
			this.Value="";
		}
	}

	[Serializable]
	public class RSSCategoryCollection:CollectionBase
	{
		public RSSCategory this[int index]
		{
			get{return((RSSCategory)List[index]);}
			set{List[index]=value;}
		}
		public int Add(RSSCategory value)
		{
			return(List.Add(value));
		}
		public int IndexOf(RSSCategory value)
		{
			return(List.IndexOf(value));
		}
		public void Insert(int index, RSSCategory value)
		{
			List.Insert(index,value);
		}
		public void Remove(RSSCategory value)
		{
			List.Remove(value);
		}
		public bool Contains(RSSCategory value)
		{
			return(List.Contains(value));
		}
		/// <summary>
		/// CollectionBase calls this before an insert or set. The type must be exactly RSSCategory,
		/// so a derived class is rejected with ArgumentException, and a null value throws at
		/// GetType.
		/// </summary>
		protected override void OnValidate(Object value)
		{
			if (value.GetType()!=Type.GetType("PribeVex.Net.RSS.RSSCategory"))
				throw new ArgumentException("value must be of type RSSCategory.");
		}
	}
}
