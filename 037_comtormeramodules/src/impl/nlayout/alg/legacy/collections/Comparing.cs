using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	/**
	 * Methods for comparing.
	 */
	public sealed class Comparing
	{
		/// <summary>
		/// Static methods only.
		/// </summary>
		private Comparing()
		{
		}
		/**
		 * Returns median of three objects.
		 * @param obj first object.
		 * @param obj1 second object.
		 * @param obj2 third object.
		 * @param binarypredicate comparing preficate.
		 * @return median.
		 */
		public static object median(object obj, object obj1, object obj2, BinaryPredicate binarypredicate)
		{
			if (binarypredicate.execute(obj, obj1))
			{
				if (binarypredicate.execute(obj1, obj2))
				{
					return obj1;
				}
				if (binarypredicate.execute(obj, obj2))
				{
					return obj2;
				}
				return obj;
			}
			if (binarypredicate.execute(obj, obj2))
			{
				return obj;
			}
			if (binarypredicate.execute(obj1, obj2))
			{
				return obj2;
			}
			return obj1;
		}
		/**
		 * Returns the first pair of different elements from iterator ranges using the equality.
		 * equal operator to compare elements.
		 * @param inputiterator first range start.
		 * @param inputiterator1 first range end.
		 * @param inputiterator2 second range start.
		 * @return pair of different elements.
		 */
		public static Pair mismatch(InputIterator inputiterator, InputIterator inputiterator1, InputIterator inputiterator2)
		{
			// Walks shallow copies (MemberwiseClone) of the start iterators, not the passed ones.
			InputIterator first = (InputIterator)inputiterator.MemberwiseClone();
			InputIterator second = (InputIterator)inputiterator2.MemberwiseClone();
			// The second range has no end bound here, so it must be at least as long as the first.
			while (!(first.Equals(inputiterator1)) && first.get().Equals(second.get()))
			{
				first.advance();
				second.advance();
			}
			// If every element matched, the first iterator equals the first range's end.
			return new Pair(first, second);
		}
	
		/**
		 * Returns the first pair of different elements from container ranges using the equality.
		 * operator to compare elements.
		 * @param container first container
		 * @param container1 second container
		 * @return pair of different elements.
		 */
		public static Pair mismatch(Container container, Container container1)
		{
			return mismatch(container.start(), container.finish(), container1.start());
		}
	
		/**
		 * Returns the first pair of different elements from iterator ranges using the binary predicate.
		 * to compare elements.
		 * @param inputiterator first range start.
		 * @param inputiterator1 first range end.
		 * @param inputiterator2 second range start.
		 * @param binarypredicate comparing predicate.
		 * @return pair of different elements.
		 */
		public static Pair mismatch(InputIterator inputiterator, InputIterator inputiterator1, InputIterator inputiterator2, BinaryPredicate binarypredicate)
		{
			InputIterator first = (InputIterator)inputiterator.MemberwiseClone();
			InputIterator second = (InputIterator)inputiterator2.MemberwiseClone();
			while (!(first.Equals(inputiterator1)) && binarypredicate.execute(first.get(), second.get()))
			{
				first.advance();
				second.advance();
			}
			return new Pair(first, second);
		}
	
		/**
		 * Returns the first pair of different elements from container ranges using the binary predicate.
		 * to compare elements.
		 * @param container first container
		 * @param container1 second container
		 * @param binarypredicate comparing predicate.
		 * @return pair of different elements.
		 */
		public static Pair mismatch(Container container, Container container1, BinaryPredicate binarypredicate)
		{
			return mismatch(container.start(), container.finish(), container1.start(), binarypredicate);
		}
	
		/**
		 *  Returns true if two ranges have matching elements using the equality operator to
		 *  compare.
		 * @param inputiterator first range start.
		 * @param inputiterator1 first range end.
		 * @param inputiterator2 second range start.
		 * @return true if two ranges have matching elements.
		 */
		public static bool equal(InputIterator inputiterator, InputIterator inputiterator1, InputIterator inputiterator2)
		{
			InputIterator first = (InputIterator)inputiterator.MemberwiseClone();
			InputIterator second = (InputIterator)inputiterator2.MemberwiseClone();
			while (!(first.Equals(inputiterator1)))
			{
				if (!first.get().Equals(second.get()))
				{
					return false;
				}
				first.advance();
				second.advance();
			}
			return true;
		}
	
		/**
		 *  Returns true if two containers have matching elements using the equality operator to
		 *@param container first container.
		 * @param container1 second container.
		 * @return true if two containers have matching elements.
		 */
		public static bool equal(Container container, Container container1)
		{
			// Sizes are checked first because the walk bounds only the first range.
			return container.size() == container1.size() && Comparing.equal(container.start(), container.finish(), container1.start());
		}
	
		/**
		 *  Returns true if the first input range is lexicographically less using the < operator to compare
		 *  elements.
		 * @param inputiterator first range start.
		 * @param inputiterator1 first range end.
		 * @param inputiterator2 second range start.
		 * @param inputiterator3 second range end.
		 * @return true if the first input range is lexicographically less
		 */
		public static bool lexicographicalCompare(InputIterator inputiterator, InputIterator inputiterator1, InputIterator inputiterator2, InputIterator inputiterator3)
		{
			// Ordering is delegated to HashComparator.
			return lexicographicalCompare(inputiterator, inputiterator1, inputiterator2, inputiterator3, new HashComparator());
		}
	
	    /**
		 *  Returns true if the first input container is lexicographically less using the < operator to compare
		 *  elements.
		 * @param container first container.
		 * @param container1 second container.
		 * @return true if the first input container is lexicographically less
		 */
		public static bool lexicographicalCompare(Container container, Container container1)
		{
			ForwardIterator start1 = container.start();
			ForwardIterator finish1 = container.finish();
			ForwardIterator start2 = container1.start();
			ForwardIterator finish2 = container1.finish();
			return lexicographicalCompare(start1, finish1, start2, finish2, new HashComparator());
		}
	
		/**
		 *  Returns true if the first input range is lexicographically less using a binary predicate to compare
		 *  elements.
		 * @param inputiterator first range start.
		 * @param inputiterator1 first range end.
		 * @param inputiterator2 second range start.
		 * @param inputiterator3 second range end.
		 * @param binarypredicate comparing preficate.
		 * @return true if the first input range is lexicographically less.
		 */
		public static bool lexicographicalCompare(InputIterator inputiterator, InputIterator inputiterator1, InputIterator inputiterator2, InputIterator inputiterator3, BinaryPredicate binarypredicate)
		{
			InputIterator first = (InputIterator)inputiterator.MemberwiseClone();
			InputIterator second = (InputIterator)inputiterator2.MemberwiseClone();
			while (!(first.Equals(inputiterator1)) && !(second.Equals(inputiterator3)))
			{
				// The predicate is tried both ways; neither holding means the elements are
				// equivalent.
				if (binarypredicate.execute(first.get(), second.get()))
				{
					return true;
				}
				if (binarypredicate.execute(second.get(), first.get()))
				{
					return false;
				}
				first.advance();
				second.advance();
			}
			// On an equal prefix, the first range is less only if it ended while the second still
			// has elements. [1,2] against [1,2,3] is true, and equal ranges give false.
			return first.Equals(inputiterator1) && !(second.Equals(inputiterator3));
		}
	
		/**
		 *  Returns true if the first input container is lexicographically less using a binary predicate to compare
		 *  elements.
		 * @param container first container.
		 * @param container1 second container.
		 * @param binarypredicate comparing preficate.
		 * @return true if the first input range is lexicographically less.
		 */
		public static bool lexicographicalCompare(Container container, Container container1, BinaryPredicate binarypredicate)
		{
			return lexicographicalCompare(container.start(), container.finish(), container1.start(), container1.finish(), binarypredicate);
		}
	}
}
