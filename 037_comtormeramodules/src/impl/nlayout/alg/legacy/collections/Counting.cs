using System;
using java.lang;
using java.util;

namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	/**
	 * Computational routines (adjacent difference, accumulate and inner product.
	 */
	public sealed class Counting
	{
		/// <summary>
		/// Static methods only.
		/// </summary>
		private Counting()
		{
		}
		/**
		 * Returns the number of iterators in a range.
		 * @param inputiterator range start.
		 * @param inputiterator1 range end.
		 * @param obj value
		 * @return the number of iterators in a range.
		 */
		public static int count(InputIterator inputiterator, InputIterator inputiterator1, object obj)
		{
			InputIterator iterator = (InputIterator)inputiterator.MemberwiseClone();
			int counter = 0;
			while (!(iterator.Equals(inputiterator1)))
			{
				// nextElement advances the iterator, which is what ends the loop.
				if (((Enumeration)iterator).nextElement().Equals(obj))
				{
					counter++;
				}
			}
			return counter;
		}
	
		/**
		 * Returns the number of iterators in a range.
		 * @param container container.
		 * @param obj value.
		 * @return the number of iterators in a range.
		 */
		public static int count(Container container, object obj)
		{
			return count(container.start(), container.finish(), obj);
		}
	
		/**
		 * Returns the number of iterators in a range for which predicate is true.
		 * @param inputiterator range start.
		 * @param inputiterator1 range end.
		 * @param unarypredicate unary predicate.
		 * @return the number of iterators in a range.
		 */
		public static int countIf(InputIterator inputiterator, InputIterator inputiterator1, UnaryPredicate unarypredicate)
		{
			InputIterator iterator = (InputIterator)inputiterator.MemberwiseClone();
			int counter = 0;
			while (!(iterator.Equals(inputiterator1)))
			{
				if (unarypredicate.execute(((Enumeration)iterator).nextElement()))
				{
					counter++;
				}
			}
			return counter;
		}
	
		/**
		 * Returns the number of iterators in a range for which predicate is true.
		 * @param container container.
		 * @param unarypredicate unary predicate.
		 * @return the number of iterators in a range.
		 */
		public static int countIf(Container container, UnaryPredicate unarypredicate)
		{
			return countIf(container.start(), container.finish(), unarypredicate);
		}
	
		/**
		 * Accumulate function.
		 * @param inputiterator range start.
		 * @param inputiterator1 range end.
		 * @param number start value.
		 * @return accumulate number.
		 */
		public static Number accumulate(InputIterator inputiterator, InputIterator inputiterator1, Number number)
		{
			// PlusNumber receives the runtime class of the start value.
			return Counting.accumulate(inputiterator, inputiterator1, number, new PlusNumber(com.ms.vjsharp.lang.ObjectImpl.getClass(number)));
		}
	
		/**
		 * Accumulate function.
		 * @param container container.
		 * @param number start value.
		 * @return accumulate number.
		 */
		public static Number accumulate(Container container, Number number)
		{
			return Counting.accumulate(container.start(), container.finish(), number, new PlusNumber(com.ms.vjsharp.lang.ObjectImpl.getClass(number)));
		}
	
		/**
		 * Accumulate function.
		 * @param inputiterator range start.
		 * @param inputiterator1 range end.
		 * @param number start value.
		 * @param binaryfunction binary function.
		 * @return accumulate number.
		 */
		public static Number accumulate(InputIterator inputiterator, InputIterator inputiterator1, Number number, BinaryFunction binaryfunction)
		{
			InputIterator iterator = (InputIterator)inputiterator.MemberwiseClone();
			while (!(iterator.Equals(inputiterator1)))
			{
				// Left fold: number = f(number, element). Start 0 over 1, 2, 3 gives 6; an empty
				// range returns the start value.
				number = (Number)binaryfunction.execute(number, ((Enumeration)iterator).nextElement());
			}
			return number;
		}
	
		/**
		 * Accumulate function.
		 * @param container container.
		 * @param number start value.
		 * @param binaryfunction binary function.
		 * @return accumulate number.
		 */
		public static Number accumulate(Container container, Number number, BinaryFunction binaryfunction)
		{
			return Counting.accumulate(container.start(), container.finish(), number, binaryfunction);
		}
	
		/**
		 * Returns adjacent differences.
		 * @param inputiterator range start.
		 * @param inputiterator1 range end.
		 * @param outputiterator destination start.
		 * @return iterator moved forvard.
		 */
		public static OutputIterator adjacentDifference(InputIterator inputiterator, InputIterator inputiterator1, OutputIterator outputiterator)
		{
			return Counting.adjacentDifference(inputiterator, inputiterator1, outputiterator, new MinusNumber());
		}
	
		/**
		 * Returns adjacent differences.
		 * @param container container.
		 * @param outputiterator destination start.
		 * @return iterator moved forvard.
		 */
		public static OutputIterator adjacentDifference(Container container, OutputIterator outputiterator)
		{
			return Counting.adjacentDifference(container.start(), container.finish(), outputiterator, new MinusNumber());
		}
	
		/**
		 * Returns adjacent differences.
		 * @param container container.
		 * @param container1 destination container.
		 * @return iterator moved forvard.
		 */
		public static OutputIterator adjacentDifference(Container container, Container container1)
		{
			return Counting.adjacentDifference(container.start(), container.finish(), new InsertIterator(container1), new MinusNumber());
		}
	
		/**
		 * Returns adjacent differences transformed by binary function.
		 * @param inputiterator range start.
		 * @param inputiterator1 range end.
		 * @param outputiterator destination start.
		 * @param binaryfunction binary function.
		 * @return iterator moved forvard.
		 */
		public static OutputIterator adjacentDifference(InputIterator inputiterator, InputIterator inputiterator1, OutputIterator outputiterator, BinaryFunction binaryfunction)
		{
			// The first element is copied unchanged, then f(current, previous) follows. [5, 8, 6]
			// gives [5, 3, -2]. An empty input returns the output unmoved.
			OutputIterator output = (OutputIterator)outputiterator.MemberwiseClone();
			if (inputiterator.Equals(inputiterator1))
			{
				return output;
			}
			InputIterator input = (InputIterator)inputiterator.MemberwiseClone();
			output.put(input.get());
			output.advance();
	
			// Reads the first element again as previous and steps past it.
			object previous = ((Enumeration) input).nextElement();
			while (!(input.Equals(inputiterator1)))
			{
				object current = ((Enumeration)input).nextElement();
				output.put(binaryfunction.execute(current, previous));
				output.advance();
				previous = current;
			}
			return output;
		}
	
		/**
		 * Returns adjacent differences transformed by binary function.
		 * @param container container.
		 * @param outputiterator destination start.
		 * @param binaryfunction binary function.
		 * @return iterator moved forvard.
		 */
		public static OutputIterator adjacentDifference(Container container, OutputIterator outputiterator, BinaryFunction binaryfunction)
		{
			return Counting.adjacentDifference(container.start(), container.finish(), outputiterator, binaryfunction);
		}
	
		/**
		 * Returns adjacent differences transformed by binary function.
		 * @param container container.
		 * @param container1 destination start.
		 * @param binaryfunction binary function.
		 * @return iterator moved forvard.
		 */
		public static OutputIterator adjacentDifference(Container container, Container container1, BinaryFunction binaryfunction)
		{
			return Counting.adjacentDifference(container.start(), container.finish(), new InsertIterator(container1), binaryfunction);
		}
	}
}
