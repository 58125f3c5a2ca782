/*
 * Builds a snapshot of registry items, optionally passed through a filter, held in a SortedList
 * keyed by Name followed by UPID, so index order follows names first. Items added to the source
 * table later do not appear in an existing snapshot.
 */
using System.Collections;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

namespace Elrevia.Together.DesignPatterns.Core.Registry
{
	internal class PatternRegistryItems : IPatternRegistryItems
	{
		private SortedList list = new SortedList();
		private IPatternRegistryFilter filter = null;

		public PatternRegistryItems(Hashtable htSource, IPatternRegistryFilter objFilter)
		{
			this.filter = objFilter;

			IDictionaryEnumerator enumerator = htSource.GetEnumerator();
			while (enumerator.MoveNext())
			{
				IPatternRegistryItem item = enumerator.Value as IPatternRegistryItem;

				// maybe we have a filter
				if (objFilter != null)
				{
					// does it satisfy the filter?
					if (objFilter.CanPass(item))
					{
						// SortedList.Add throws if two items produce the same Name plus UPID key.
						this.list.Add(item.Name + item.UPID, item);
					}
				}
				else
				{
					// no filter, add it
					this.list.Add(item.Name + item.UPID, item);
				}
			}
		}

		public PatternRegistryItems(Hashtable htSource)
			: this(htSource, null)
		{
		}

		public int Count
		{
			get { return this.list.Count; }
		}

		public IPatternRegistryItem this[int nIndex]
		{
			get { return this.list.GetByIndex(nIndex) as IPatternRegistryItem; }
		}

		public IPatternRegistryFilter Filter
		{
			get { return this.filter; }
		}
	}
}
