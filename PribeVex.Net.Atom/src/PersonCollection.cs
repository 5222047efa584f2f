using System;
using System.Collections.Generic;

namespace PribeVex.Net.Atom
{
	/// <summary>
	/// Atom Person Collection class
	/// </summary>
	[Serializable]
	public class PersonCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Indexer function. Returns value from array.
		/// </summary>
		public Person this[int index]
		{
			get
			{
				// CollectionBase stores items untyped, so this cast is what gives the indexer its
				// Person type.
				return (Person) base.List[index];
			}
			set
			{
				base.List[index] = value;
			}
		}

		/// <summary>
		/// Adds new value to the collection.
		/// </summary>
		public int Add(Person value)
		{
			// Returns the index of the new item. The same Person instance may be added more than
			// once, or to both the author and contributor collections.
			return base.List.Add(value);
		}

		/// <summary>
		/// Returns index of the value.
		/// </summary>
		public int IndexOf(Person value)
		{
			return base.List.IndexOf(value);
		}

		/// <summary>
		/// Inserts new value in to specified index.
		/// </summary>
		public void Insert(int index, Person value)
		{
			base.List.Insert(index, value);
		}

		/// <summary>
		/// Removes value from a collection.
		/// </summary>
		public void Remove(Person value)
		{
			base.List.Remove(value);
		}

		/// <summary>
		/// Returns 'true' if collection contains specified value.
		/// </summary>
		public bool Contains(Person value)
		{
			return base.List.Contains(value);
		}

	}
}
