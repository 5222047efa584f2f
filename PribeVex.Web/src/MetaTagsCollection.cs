using System;
using System.Collections;

namespace PribeVex.Web
{
	/// <summary>The collection of MetaTags.</summary>
	public class MetaTagsCollection : CollectionBase
	{
		/// <summary>
		/// Gets or sets MetaTag collection index item.
		/// </summary>
		public MetaTag this[int index]
		{
			get
			{
				// The cast throws if the slot holds a different type; OnValidate blocks that for
				// items added through the list.
				return (MetaTag) List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Adds MetaTag to collection.
		/// </summary>
		public int Add(MetaTag value)
		{
			return(List.Add(value));
		}

		/// <summary>
		/// Returns the index of a MetaTag collection item.
		/// </summary>
		public int IndexOf(MetaTag value)
		{
			return(List.IndexOf(value));
		}

		/// <summary>
		/// Inserts a MetaTag collection item at the specified index.
		/// </summary>
		public void Insert(int index, MetaTag value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes a MetaTag collection item from the collection.
		/// </summary>
		public void Remove(MetaTag value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Returns true if collection contains MetaTag value.
		/// </summary>
		public bool Contains(MetaTag value)
		{
			return(List.Contains(value));
		}

		/// <summary>
		/// Called from collection.
		/// </summary>
		protected override void OnValidate(Object value)
		{
			// Type.GetType with a name that has no assembly part looks only in the calling
			// assembly and in mscorlib, which works because MetaTag is defined in this assembly.
			if (value.GetType() != Type.GetType("PribeVex.Web.MetaTag"))
			{
				throw new ArgumentException("value must be of type MetaTag.");
			}
		}
	}
}
