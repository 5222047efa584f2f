using System;
using System.Collections;

namespace PribeVex.Web
{
	/// <summary>The collection of Scripts.</summary>
	public class ScriptsCollection : CollectionBase
	{
		/// <summary>
		/// Gets or sets Script collection index item.
		/// </summary>
		public Script this[int index]
		{
			get
			{
				// The cast throws if the slot holds a different type; OnValidate blocks that for
				// items added through the list.
				return (Script) List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Adds Script to collection.
		/// </summary>
		public int Add(Script value)
		{
			return(List.Add(value));
		}

		/// <summary>
		/// Returns the index of a Script collection item.
		/// </summary>
		public int IndexOf(Script value)
		{
			return(List.IndexOf(value));
		}

		/// <summary>
		/// Inserts a Script collection item at the specified index.
		/// </summary>
		public void Insert(int index, Script value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Removes a Script collection item from the collection.
		/// </summary>
		public void Remove(Script value)
		{
			List.Remove(value);
		}

		/// <summary>
		/// Returns true if collection contains Script value.
		/// </summary>
		public bool Contains(Script value)
		{
			return(List.Contains(value));
		}

		/// <summary>
		/// Called from collection.
		/// </summary>
		protected override void OnValidate(Object value)
		{
			// The name has no assembly part, so the lookup works only because Script is defined in
			// this assembly.
			if (value.GetType() != Type.GetType("PribeVex.Web.Script"))
			{
				throw new ArgumentException("value must be of type Script.");
			}
		}
	}
}
