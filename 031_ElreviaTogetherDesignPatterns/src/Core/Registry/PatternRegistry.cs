/*
 * Stores registry items in a hashtable keyed by UPID and answers queries over it; child items are
 * found by comparing each item's Parent with a UPID. Listing methods build fresh collections
 * ordered by Name followed by UPID, reflecting the table at the moment of the call. Loading,
 * saving and synchronizing are delegated to helper objects that receive this registry.
 */
using System.Collections;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.Core.Registry.IO;

namespace Elrevia.Together.DesignPatterns.Core.Registry
{
	internal class PatternRegistry : IPatternRegistry
	{
		private Hashtable table = new Hashtable();

		public PatternRegistry() {}

		public IPatternRegistryItems Items
		{
			get { return new PatternRegistryItems(this.table); }
		}

		public IPatternRegistryItems getFilteredItems(IPatternRegistryFilter objFilter)
		{
			return new PatternRegistryItems(this.table, objFilter);
		}

		public IPatternRegistryItem FindItem(string sUPID)
		{
			// Null when no item has this UPID.
			return this.table[sUPID] as IPatternRegistryItem;
		}

		public bool HasHandlers(string sUPID)
		{
			if (sUPID != null)
			{
				IDictionaryEnumerator enumerator = this.table.GetEnumerator();
				while (enumerator.MoveNext())
				{
					IPatternRegistryItem item = enumerator.Value as IPatternRegistryItem;
					if (sUPID.Equals(item.Parent))
					{
						return true;
					}
				}
			}
			return false;
		}

		public IPatternRegistryItem[] FindHandlers(string sUPID)
		{
			// sUPID must not be null here; matches are ordered by Name then UPID, so children
			// named "B" and "A" come back as A, B.
			SortedList result = new SortedList();
			IDictionaryEnumerator enumerator = this.table.GetEnumerator();
			while (enumerator.MoveNext())
			{
				IPatternRegistryItem item = enumerator.Value as IPatternRegistryItem;
				if (sUPID.Equals(item.Parent))
				{
					result.Add(item.Name + item.UPID, item);
				}
			}
			IPatternRegistryItem[] retValue = new IPatternRegistryItem[result.Count];
			for (int nIndex = 0; nIndex < result.Count; nIndex++)
			{
				retValue[nIndex] = result.GetByIndex(nIndex) as IPatternRegistryItem;
			}
			return retValue;
		}

		public bool HasItem(string sUPID)
		{
			return this.table.ContainsKey(sUPID);
		}

		public void Synchronize()
		{
			PatternRegistrySynchronizer sync = new PatternRegistrySynchronizer(this);
			sync.Process();
		}

		public bool Save()
		{
			PatternRegistrySaver saver = new PatternRegistrySaver(this);
			return saver.Save();
		}

		public IPRegistryView CreateView(IPatternRegistryFilter objFilter)
		{
			return new Elrevia.Together.DesignPatterns.Core.Registry.View.PRegistryView(this, objFilter);
		}

		public bool Load()
		{
			PatternRegistryLoader loader = new PatternRegistryLoader(this);
			return loader.Load();
		}

		internal void Add(PatternRegistryItem item)
		{
			// Indexer assignment replaces an item that already has the same UPID instead of
			// throwing.
			this.table[item.UPID] = item;
		}
	}
}
