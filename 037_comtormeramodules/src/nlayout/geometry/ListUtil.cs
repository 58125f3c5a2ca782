using System;

using ArrayList = java.util.ArrayList;
using List = java.util.List;

namespace com.tormera.modules.nlayout.geometry
{
	/// <summary>Lists used as sets: an element is added once, and found through equals.</summary>
	public abstract class ListUtil
	{
		public static bool contains(List list, object element)
		{
			return list.indexOf(element) >= 0;
		}

		/// <summary>Adds the element unless the list holds it already.</summary>
		public static bool add(List list, object element)
		{
			if (contains(list, element))
			{
				return false;
			}
			return list.add(element);
		}

		/// <summary>Appends the elements of the second list in their order.</summary>
		public static void addAll(List list, List added)
		{
			if (added != null)
			{
				list.addAll(added);
			}
		}

		/// <summary>Inserts the elements of the second list at the index, in their order.</summary>
		public static void addAll(List list, int index, List added)
		{
			if (added != null)
			{
				list.addAll(index, added);
			}
		}

		/// <summary>Removes every occurrence of the element.</summary>
		public static bool remove(List list, object element)
		{
			bool removed = false;
			while (list.remove(element))
			{
				removed = true;
			}
			return removed;
		}
	}
}
