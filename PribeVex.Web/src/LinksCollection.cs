using System;
using System.Collections;

namespace PribeVex.Web
{
	/// <summary>The collection of Links.</summary>
	public class LinksCollection : CollectionBase
	{
		/// <summary>
		/// Gets or sets Link collection index item.
		/// </summary>
		public Link this[int index]
		{
			// The cast throws if the slot holds a different type; OnValidate blocks that for items
			// added through the list.
			get
			{
				return (Link) List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Adds Link to collection.
		/// </summary>
		public int Add(Link value)
		{
			return(List.Add(value));
		}

		/// <summary>
		/// Returns the index of a Link collection item.
		/// </summary>
		public int IndexOf(Link value)
		{
			return(List.IndexOf(value));
		}

		/// <summary>
		/// Inserts a Link collection item at the specified index.
		/// </summary>
		public void Insert(int index, Link value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes a Link collection item from the collection.
		/// </summary>
		public void Remove(Link value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Returns true if collection contains Link value.
		/// </summary>
		public bool Contains(Link value)
		{
			return(List.Contains(value));
		}

		/// <summary>
		/// Called from collection.
		/// </summary>
		protected override void OnValidate(Object value)
		{
			// The name has no assembly part, so the lookup works only because Link is defined in
			// this assembly.
			if (value.GetType() != Type.GetType("PribeVex.Web.Link"))
			{
				throw new ArgumentException("value must be of type Link.");
			}
		}
	}
}
