/*
 * Static helpers that order ints in place and order objects by parallel int keys. The keyed
 * versions put the items for each distinct key into a bucket in a TreeMap, walk the keys in
 * ascending order and emit each bucket in input order, so items with equal keys keep their
 * original order. main is a console demo that writes to standard error.
 */
using System;


using ArrayList = java.util.ArrayList;

using Iterator = java.util.Iterator;

using TreeMap = java.util.TreeMap;

namespace com.tormera.modules.nlayout.geometry
{
	
	/* SORTS VALUES AND OBJECTS BY INTEGER KEYS
	*/
	public abstract class Sorter
	{
		public const bool INCREASING_DIRECTION = true;
		public const bool DECREASING_DIRECTION = false;
		
		/// <summary>
		/// Insertion sort into a list of boxed Integers: each value goes after every earlier value
		/// that is equal or smaller, so [3,1,2] builds [3], then [1,3], then [1,2,3] before being
		/// written back. Null or empty arrays are left as they are.
		/// </summary>
		public static void  sort(int[] array)
		{
			if (array == null || array.Length == 0)
			{
				return ;
			}
			ArrayList sorted = new ArrayList(array.Length);
			for (int i = 0; i < array.Length; i++)
			{
				int value = array[i];
				int position = 0;
				while (position < sorted.size() && ((java.lang.Integer) sorted.get(position)).intValue() <= value)
				{
					position++;
				}
				if (position == sorted.size())
				{
					sorted.add(new java.lang.Integer(value));
				}
				else
				{
					sorted.add(position, new java.lang.Integer(value));
				}
			}
			for (int i = 0; i < sorted.size(); i++)
			{
				array[i] = ((java.lang.Integer) sorted.get(i)).intValue();
			}
		}
		
		/// <summary>
		/// Returns null for null input or a size mismatch, and the same list object when it holds
		/// at most one element; otherwise it returns a new list.
		/// </summary>
		public static ArrayList sort(ArrayList objectsToSort, int[] keys, bool direction)
		{
			bool increasing = INCREASING_DIRECTION;
			if (objectsToSort == null || keys == null || objectsToSort.size() != keys.Length)
			{
				return null;
			}
			if (objectsToSort.size() <= 1)
			{
				return objectsToSort;
			}
			int count = keys.Length;
			TreeMap groups = new TreeMap();
			for (int i = 0; i < count; i++)
			{
				java.lang.Integer key = new java.lang.Integer(keys[i]);
				ArrayList group = (ArrayList) groups.get(key);
				if (group == null)
				{
					group = new ArrayList();
					groups.put(key, group);
				}
				group.add(objectsToSort.get(i));
			}
			ArrayList result = new ArrayList(count);
			for (Iterator keyIterator = groups.keySet().iterator(); keyIterator.hasNext(); )
			{
				ArrayList group = (ArrayList) groups.get(keyIterator.next());
				// Increasing appends each group in ascending key order; decreasing hands each
				// group to ListUtil.addAll at position 0 instead of appending it.
				if (direction == increasing)
				{
					ListUtil.addAll(result, group);
				}
				else
				{
					ListUtil.addAll(result, 0, group);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Returns the sorted order as input indices and never moves the objects, which are only
		/// counted; keys [5,2,5] give groups 2:[1] and 5:[0,2], hence [1,0,2]. Null or mismatched
		/// input gives null.
		/// </summary>
		public static int[] sort(System.Object[] objectsToSort, int[] keys)
		{
			if (objectsToSort == null || keys == null || objectsToSort.Length != keys.Length)
			{
				return null;
			}
			int[] order = new int[objectsToSort.Length];
			if (objectsToSort.Length == 0)
			{
				return order;
			}
			if (objectsToSort.Length <= 1)
			{
				order[0] = 0;
				return order;
			}
			int count = keys.Length;
			TreeMap groups = new TreeMap();
			for (int i = 0; i < count; i++)
			{
				java.lang.Integer key = new java.lang.Integer(keys[i]);
				ArrayList group = (ArrayList) groups.get(key);
				if (group == null)
				{
					group = new ArrayList();
					groups.put(key, group);
				}
				group.add(new java.lang.Integer(i));
			}
			int position = 0;
			for (Iterator keyIterator = groups.keySet().iterator(); keyIterator.hasNext(); )
			{
				ArrayList group = (ArrayList) groups.get(keyIterator.next());
				for (int j = 0; j < group.size(); j++)
				{
					order[position] = ((java.lang.Integer) group.get(j)).intValue();
					position++;
				}
			}
			return order;
		}
		
		/// <summary>
		/// Prints 45 numbers scaled from Math.random() by 1000 after sorting them, then 45 names
		/// set to random keys, listed in the index order the keyed sort returns.
		/// </summary>
		public static void  main(System.String[] args)
		{
			int count = 45;
			int[] numbers = new int[count];
			for (int i = 0; i < numbers.Length; i++)
			{
				numbers[i] = com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.random() * 1000);
			}
			sort(numbers);
			java.lang.System.err.println();
			for (int i = 0; i < numbers.Length; i++)
			{
				java.lang.System.err.print(numbers[i] + "  ");
			}
			
			System.String[] names = new System.String[count];
			int[] keys = new int[count];
			for (int i = 0; i < count; i++)
			{
				keys[i] = com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.random() * 45);
				names[i] = "" + keys[i];
			}
			int[] order = sort(names, keys);
			for (int i = 0; i < count; i++)
			{
				java.lang.System.err.print("\n\t" + names[order[i]]);
			}
			java.lang.System.err.println();
		}
		
		//
		// java.lang.ObjectImpl (base class) methods.
		//
		
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
