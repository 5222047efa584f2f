using System;
using System.Collections.Generic;

namespace PribeVex.Net.Atom
{
	/// <summary>
	/// Summary description for EntryCollection.
	/// </summary>
	[Serializable]
	public class EntryCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Indexer function. Returns value from array.
		/// </summary>
		public Entry this[int index]
		{
			get
			{
				// CollectionBase stores items untyped, so this cast is what gives the indexer its
				// Entry type.
				return (Entry) base.List[index];
			}
			set
			{
				base.List[index] = value; ;
			}
		}

		/// <summary>
		/// Adds new value to the collection.
		/// </summary>
		public int Add(Entry value)
		{
			// Returns the index of the new item. Entries keep insertion order, and that order is
			// the order in which PrepareXML writes them.
			return base.List.Add(value);
		}

		/// <summary>
		/// Returns index of the value.
		/// </summary>
		public int IndexOf(Entry value)
		{
			return base.List.IndexOf(value);
		}

		/// <summary>
		/// Inserts new value in to specified index.
		/// </summary>
		public void Insert(int index, Entry value)
		{
			base.List.Insert(index, value);
		}

		/// <summary>
		/// Removes value from a collection.
		/// </summary>
		public void Remove(Entry value)
		{
			// Removes only the first occurrence, found by reference equality.
			base.List.Remove(value);
		}

		/// <summary>
		/// Returns 'true' if collection contains specified value.
		/// </summary>
		public bool Contains(Entry value)
		{
			return base.List.Contains(value);
		}

	}
}
