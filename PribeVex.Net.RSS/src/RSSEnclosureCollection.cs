/*
 * Typed list of RSSEnclosure objects built on CollectionBase, used for each item's Enclosure
 * property. The typed members only forward to the inner List. CollectionBase calls OnValidate
 * before an insert or set, and it compares exact runtime types, so other types, subclasses
 * included, are rejected with ArgumentException.
 */
using System;
using System.Collections;

namespace PribeVex.Net.RSS
{
  [Serializable()]
  public class RSSEnclosureCollection : CollectionBase
  {
    public RSSEnclosure this[int index]
    {
      get { return ((RSSEnclosure)List[index]); }
      set { List[index] = value; }
    }

    public int Add(RSSEnclosure value)
    {
      return (List.Add(value));
    }

    public int IndexOf(RSSEnclosure value)
    {
      return (List.IndexOf(value));
    }

    public void Insert(int index, RSSEnclosure value)
    {
      List.Insert(index, value);
    }

    public void Remove(RSSEnclosure value)
    {
      List.Remove(value);
    }

    public bool Contains(RSSEnclosure value)
    {
      return (List.Contains(value));
    }

    protected override void OnValidate(Object value)
    {
      if (value.GetType() != System.Type.GetType("PribeVex.Net.RSS.RSSEnclosure"))
        throw new ArgumentException("value must be of type RSSEnclosure.");
    }
  }
}
