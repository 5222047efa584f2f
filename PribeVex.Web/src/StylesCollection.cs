using System;
using System.Collections;

namespace PribeVex.Web
{
	/// <summary>The collection of Styles.</summary>
	public class StylesCollection : CollectionBase
	{
		/// <summary>
		/// Gets or sets Style collection index item.
		/// </summary>
		public Style this[int index]
		{
			get
			{
				// The cast throws if the slot holds a different type; OnValidate blocks that for
				// items added through the list.
				return (Style) List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Adds Style to collection.
		/// </summary>
		public int Add(Style value)
		{
			return(List.Add(value));
		}

		/// <summary>
		/// Returns the index of a Style collection item.
		/// </summary>
		public int IndexOf(Style value)
		{
			return(List.IndexOf(value));
		}

		/// <summary>
		/// Inserts a Style collection item at the specified index.
		/// </summary>
		public void Insert(int index, Style value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes a Style collection item from the collection.
		/// </summary>
		public void Remove(Style value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Returns true if collection contains Style value.
		/// </summary>
		public bool Contains(Style value)
		{
			return(List.Contains(value));
		}

		/// <summary>
		/// Called from collection.
		/// </summary>
		protected override void OnValidate(Object value)
		{
			// The name has no assembly part, so the lookup works only because Style is defined in
			// this assembly.
			if (value.GetType() != Type.GetType("PribeVex.Web.Style"))
			{
				throw new ArgumentException("value must be of type Style.");
			}
		}
	}
}
