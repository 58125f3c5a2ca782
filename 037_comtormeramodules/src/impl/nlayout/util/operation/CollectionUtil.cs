/*
 * Static helpers for java.util lists, arrays, maps and iterators: null-tolerant emptiness and
 * membership tests, duplicate-free appending, draining an iterator into a list, and text dumps.
 * The dumps print "null" or "empty" for those cases and otherwise each element followed by a
 * separator. The nested iterators walk a list backwards, or over a clamped inclusive index range
 * in either direction. They keep their position correct when remove deletes the element just
 * returned. EMPTY_LIST and EMPTY_ITERATOR are single shared instances.
 */
using System;

namespace com.tormera.modules.impl.nlayout.util.operation {

/// <summary> Utility-class operating with Arrays of objects.
/// 
/// </summary>
public abstract class CollectionUtil
{
	/// <summary> Empty list. Additions are ignored.</summary>
	public static readonly java.util.ArrayList EMPTY_LIST = new CollectionUtil.EmptyList();

	/// <summary> Empty iterator. It is inmutable.</summary>
	public static readonly java.util.Iterator EMPTY_ITERATOR = new CollectionUtil.EmptyIterator();

	/// <summary>
	/// Appends, in order, each element of addition that replenished does not already contain. For
	/// example, [a, b] plus [b, c, c] gives [a, b, c]. If either list is null, nothing happens.
	/// </summary>
	public static void  addAll(java.util.List replenished, java.util.List addition)
	{
		if ((replenished == null) || (addition == null))
		{
			return ;
		}

		Object o;

		java.util.Iterator it = addition.iterator();
		while (it.hasNext())
		{
			o = it.next();
			if (!(replenished.contains(o)))
			{
				replenished.add(o);
			}
		}
	}

	public static bool contains(java.util.List objects, Object @object)
	{
		// A null list, an empty list or a null object all give false.
		if ((objects == null) || (objects.size() == 0) || (@object == null))
		{
			return false;
		}

		return objects.contains(@object);
	}

	public static  java.util.Iterator getIterator(java.util.List array)
	{
		return (array != null?array.iterator():null);
	}

	public static  java.util.Iterator getBackIterator(java.util.List array)
	{
		if (array == null)
		{
			return null;
		}

		return new CollectionUtil.BackIterator(array);
	}

	public static  java.util.Iterator getPartialIterator(java.util.List array, int startIndex, int endIndex)
	{
		if (array == null)
		{
			return null;
		}

		int lim = array.size();
		// The empty iterator is returned when both indices are below 0, both are at or past the
		// end, or the list is empty. Otherwise each index is clamped into range.
		if (((startIndex < 0) && (endIndex < 0)) || ((startIndex >= lim) && (endIndex >= lim)) || (lim == 0))
		{
			return EMPTY_ITERATOR;
		}

		// For size 5, indices -3 and 2 give elements 0 to 2, and indices 7 and 1 give 4, 3, 2, 1;
		// both ends are inclusive.
		int start = getMiddleTerm(startIndex, lim);
		int end = getMiddleTerm(endIndex, lim);

		return new CollectionUtil.PartialIterator(start, end, array);
	}

	/// <summary>
	/// Clamps value into the range 0 to end - 1.
	/// </summary>
	private static int getMiddleTerm(int value, int end)
	{
		if (value < 0)
		{
			return 0;
		}

		if (value >= end)
		{
			return end - 1;
		}

		return value;
	}



	/// <summary>
	/// Consumes the iterator. A null iterator gives null rather than an empty list.
	/// </summary>
	public static java.util.List getList(java.util.Iterator iterator)
	{
		if (iterator == null)
		{
			return null;
		}

		java.util.ArrayList result = new java.util.ArrayList();
		while (iterator.hasNext())
		{
			result.add(iterator.next());
		}

		return result;
	}

	public static bool arrayIsEmpty(java.util.List array)
	{
		int returnVal;
		// A null list counts as empty.
		if (((array != null) && (array.size() != 0)))
		{
			returnVal = 0;
		}
		else
		{

			returnVal = 1;
		}
		return returnVal != 0;
	}

	public static bool arrayIsEmpty(int[] array)
	{
		int returnVal;
		if (((array != null) && (array.Length != 0)))
		{
			returnVal = 0;
		}
		else
		{

			returnVal = 1;
		}
		return returnVal != 0;
	}

	public static bool mapIsEmpty(java.util.Map map)
	{
		int returnVal;
		if (((map != null) && (map.size() != 0)))
		{
			returnVal = 0;
		}
		else
		{

			returnVal = 1;
		}
		return returnVal != 0;
	}

	public static System.String printAsArrayList(System.Object[] objs)
	{
		return printAsArrayList(objs, " ");
	}

	/// <summary>
	/// The separator follows every element, the last included: a and b with " " give "a b ".
	/// </summary>
	public static System.String printAsArrayList(System.Object[] objs, System.String separator)
	{
		if (objs == null)
		{
			return "null";
		}

		if (objs.Length == 0)
		{
			return "empty";
		}

		java.lang.StringBuffer sb = new java.lang.StringBuffer();

		for (int i = 0; i < objs.Length; i++)
		{
			sb.append(objs[i]);
			sb.append(separator);
		}
		return sb.ToString();
	}

	public static System.String printArray(java.util.List array)
	{
		return printArray(array, null);
	}

	public static System.String printArray(java.util.List array, ObjectPrinter printer)
	{
		if (array == null)
		{
			return "null";
		}

		if (array.size() == 0)
		{
			return "empty";
		}

		if (printer == null)
		{
			// A null printer falls back to DefaultPrinter, which prints each object's string form.
			printer = new DefaultPrinter();
		}

		java.lang.StringBuffer sb = new java.lang.StringBuffer();

		for (int i = 0; i < array.size(); i++)
		{
			sb.append(printer.print(array.get(i)));
			sb.append(" ");
		}

		return sb.ToString();
	}

	public static System.String printArray(int[] array, System.String separator)
	{
		if (array == null)
		{
			return "null";
		}

		if (array.Length == 0)
		{
			return "empty";
		}

		java.lang.StringBuffer sb = new java.lang.StringBuffer();

		for (int i = 0; i < array.Length; i++)
		{
			int item = array[i];
			sb.append(item);
			sb.append(separator);
		}
		return sb.ToString();
	}

	public static System.String printArray(bool[] array, System.String separator)
	{
		if (array == null)
		{
			return "null";
		}

		if (array.Length == 0)
		{
			return "empty";
		}

		java.lang.StringBuffer sb = new java.lang.StringBuffer();

		for (int i = 0; i < array.Length; i++)
		{
			bool item = array[i];
			sb.append(item);
			sb.append(separator);

		}
		return sb.ToString();
	}

	/// <returns> null if iterator==null;
	/// 'empty ' if iterator.hasNext()==false
	/// collection of objects, separated by ' ', if iterator.hasNext()==true
	/// </returns>
	public static System.String printIterator(java.util.Iterator iterator)
	{
		return printIterator(iterator, null);
	}

	/// <returns> null if iterator==null;
	/// 'empty' if iterator.hasNext()==false
	/// collection of objects, separated by ' ', if iterator.hasNext()==true
	/// </returns>
	public static System.String printIterator(java.util.Iterator iterator, ObjectPrinter printer)
	{
		if (iterator == null)
		{
			return "null";
		}

		if (!iterator.hasNext())
		{
			return "empty";
		}

		if (printer == null)
		{
			printer = new DefaultPrinter();
		}

		java.lang.StringBuffer sb = new java.lang.StringBuffer();
		while (iterator.hasNext())
		{
			sb.append(printer.print(iterator.next()));
			sb.append(" ");
		}
		return sb.ToString();
	}

	public static System.String printMap(java.util.Map map, ObjectPrinter keyPrinter, ObjectPrinter objPrinter)
	{
		if (map == null)
		{
			return "null";
		}

		if (map.size() == 0)
		{
			return "empty";
		}

		if (keyPrinter == null)
		{
			keyPrinter = new DefaultPrinter();
		}

		if (objPrinter == null)
		{
			objPrinter = new DefaultPrinter();
		}

		java.lang.StringBuffer sb = new java.lang.StringBuffer();

		// Pairs appear in the map's key-set order, each as "(key, value)  ", and the text ends
		// with a newline.
		java.util.Iterator it = map.keySet().iterator();
		while (it.hasNext())
		{
			Object key = it.next();
			Object obj = map.get(key);

			sb.append("(");
			sb.append(keyPrinter.print(key));
			sb.append(", ");
			sb.append(objPrinter.print(obj));
			sb.append(")  ");
		}
		sb.append("\n");
		return sb.ToString();
	}

	public static java.util.ArrayList getNonNullArray(java.util.ArrayList array)
	{
		// Every caller that gets EMPTY_LIST shares one instance whose add methods do nothing.
		return (array != null?array:EMPTY_LIST);
	}

	public CollectionUtil()
	{
	}

	/// <summary> ArrayList ignoring any addition.</summary>
	public class EmptyList : java.util.ArrayList
	{
		/// <summary>
		/// Only the add and addAll forms are overridden; they drop the elements, and the boolean
		/// forms report false.
		/// </summary>
		public override bool add(Object o)
		{
			return false;
		}

		public override void  add(int index, Object element)
		{
		}

		public override bool addAll(java.util.Collection c)
		{
			return false;
		}

		public override bool addAll(int index, java.util.Collection c)
		{
			return false;
		}

		public EmptyList()
		{
		}
	}

	/// <summary> Iterator without elements. Removal does nothing.</summary>
	public class EmptyIterator : java.util.Iterator
	{
		public virtual bool hasNext()
		{
			return false;
		}

		public virtual Object next()
		{
			// Returns null instead of throwing when there is nothing left.
			return null;
		}

		public virtual void  remove()
		{
		}

		public EmptyIterator()
		{
		}
	}

	/// <summary> Iterator going from the last element of a list to the first.</summary>
	public class BackIterator : java.util.Iterator
	{
		public virtual bool hasNext()
		{
			int returnVal;
			// lim holds the next index to return and reaches -1 after index 0 is returned.
			if ((lim < 0))
			{
				returnVal = 0;
			}
			else
			{
				returnVal = 1;
			}
			return returnVal != 0;
		}

		public virtual Object next()
		{
			java.util.List list = myList;
			int limit;
			// Reads the current index, then moves lim one step lower.
			lim = (limit = lim) + - 1;
			return list.get(limit);
		}

		public virtual void  remove()
		{
			// lim + 1 is the index just returned. Removing it shifts only elements already
			// visited, so lim needs no change. For [a, b, c], after next returns c, lim is 1 and
			// remove deletes index 2.
			myList.remove(lim + 1);
		}
		/// <summary> Current index</summary>
		private int lim;

		public readonly java.util.List myList;

		public BackIterator(java.util.List b)
		{
			myList = b;
			lim = myList.size() - 1;
		}
	}

	/// <summary> Partial iterator from collection. Support step.</summary>
	public class PartialIterator : java.util.Iterator
	{
		public virtual bool hasNext()
		{
			int returnVal;
			// Iteration ends once index reaches internEnd, one step past the inclusive end. For
			// example, start 1 and end 3 give index 1, 2, 3 and stop at 4.
			if (((index == internEnd + step) || (com.tormera.modules.nlayout.geometry.GraphicalUtil.sign(internEnd - index) != step)))
			{
				returnVal = 0;
			}
			else
			{
				returnVal = 1;
			}
			return returnVal != 0;
		}

		public virtual Object next()
		{
			Object result = myList.get(index);
			index += step;
			return result;
		}

		public virtual void  remove()
		{
			// index - step is the element just returned. On forward steps the later elements shift
			// down, so index and internEnd move back one. Backward steps visit lower indices,
			// which the removal leaves in place. For [a, b, c, d] from 0 to 3, removing a sets
			// index to 0 and internEnd to 3, so b comes next.
			myList.remove(index - step);
			index -= System.Math.Max(step, 0);
			internEnd -= System.Math.Max(step, 0);
		}
		/// <summary> Current index</summary>
		private int index;
		/// <summary> Increment</summary>
		private int step;
		/// <summary> Internal limit = endIndex+step </summary>
		private int internEnd;

		public override System.String ToString()
		{

			return new java.lang.StringBuffer().append("PartialIterator: [start=").append(myStart).append(", end=").append(myEnd).append(", internEnd=").append(internEnd).append("").append(", curInd=").append(index).append(", increment=").append(step).append("]").ToString();
		}
		public readonly java.util.List myList;

		public readonly int myEnd;

		public readonly int myStart;

		public PartialIterator(int startIndex, int endIndex, java.util.List array)
		{
			myStart = startIndex;
			myEnd = endIndex;
			myList = array;

			index = myStart;

			// Equal start and end take step -1 and yield one element: start 2 and end 2 give
			// internEnd 1, which stops iteration after index 2.
			step = (myStart >= myEnd?- 1:1);
			internEnd = myEnd + step;
		}
	}
} // CollectionUtil
}
