using System;
using System.Collections.Generic;

namespace PribeVex.Net.Atom
{
	/// <summary>
	/// Atom Category Collection class
	/// </summary>
	[Serializable]
	public class CategoryCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Indexer function. Returns value from array.
		/// </summary>
		public Category this[int index]
		{
			get
			{
				// CollectionBase stores items untyped, so this cast is what gives the indexer its
				// Category type.
				return (Category) List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Adds new value to the collection.
		/// </summary>
		public int Add(Category value)
		{
			// Returns the index of the new item. Duplicates are allowed, and IndexOf and Remove
			// act on the first match found by Equals, which compares references here.
			return List.Add(value);
		}

		/// <summary>
		/// Returns index of the value.
		/// </summary>
		public int IndexOf(Category value)
		{
			return List.IndexOf(value);
		}

		/// <summary>
		/// Inserts new value in to specified index.
		/// </summary>
		public void Insert(int index, Category value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes value from a collection.
		/// </summary>
		public void Remove(Category value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Returns 'true' if collection contains specified value.
		/// </summary>
		public bool Contains(Category value)
		{
			return List.Contains(value);
		}
	}

}
