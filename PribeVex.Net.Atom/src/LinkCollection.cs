using System;
using System.Collections.Generic;

namespace PribeVex.Net.Atom
{
	/// <summary>
	/// Atom Link Collection class
	/// </summary>
	[Serializable]
	public class LinkCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Indexer function. Returns value from array.
		/// </summary>
		public Link this[int index]
		{
			get
			{
				// CollectionBase stores items untyped, so this cast is what gives the indexer its
				// Link type.
				return (Link) base.List[index];
			}
			set
			{
				base.List[index] = value; ;
			}
		}

		/// <summary>
		/// Adds new value to the collection.
		/// </summary>
		public int Add(Link value)
		{
			// Returns the index of the new item. Links keep insertion order, and duplicates are
			// allowed.
			return base.List.Add(value);
		}

		/// <summary>
		/// Returns index of the value.
		/// </summary>
		public int IndexOf(Link value)
		{
			return base.List.IndexOf(value);
		}

		/// <summary>
		/// Inserts new value in to specified index.
		/// </summary>
		public void Insert(int index, Link value)
		{
			base.List.Insert(index, value);
		}

		/// <summary>
		/// Removes value from a collection.
		/// </summary>
		public void Remove(Link value)
		{
			base.List.Remove(value);
		}

		/// <summary>
		/// Returns 'true' if collection contains specified value.
		/// </summary>
		public bool Contains(Link value)
		{
			return base.List.Contains(value);
		}
	}
}
