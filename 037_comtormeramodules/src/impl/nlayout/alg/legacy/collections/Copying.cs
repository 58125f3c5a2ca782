using System;
using java.util;

namespace com.tormera.modules.impl.nlayout.alg.legacy.collections
{
	/**
	 * Copying methods.
	 */
	public sealed class Copying
	{
		/// <summary>
		/// Static methods only.
		/// </summary>
		private Copying()
		{
		}
		/**
		 * Copies the elements in the iterator range [inputiterator, inputiterator1) into a range
		 * beginning at outputiterator.
		 * @param inputiterator start in original sequence.
		 * @param inputiterator1 end in original sequence.
		 * @param outputiterator start in destination sequence.
		 * @return final position of iterator in destination sequence.
		 */
		public static OutputIterator copy(InputIterator inputiterator, InputIterator inputiterator1, OutputIterator outputiterator)
		{
			InputIterator source = (InputIterator)inputiterator.MemberwiseClone();
			OutputIterator destination = (OutputIterator)outputiterator.MemberwiseClone();
			while (!(source.Equals(inputiterator1)))
			{
				// Enumeration.nextElement returns the element and moves on, so the source has no
				// separate advance.
				destination.put(((Enumeration)source).nextElement());
				destination.advance();
			}
			return destination;
		}
	
		/**
		 * Copies the elements in the container range into an output iterator beginning.
		 * @param container source container.
		 * @param outputiterator destination range start.
		 * @return final position of iterator in destination sequence.
		 */
		public static OutputIterator copy(Container container, OutputIterator outputiterator)
		{
			return copy(container.start(), container.finish(), outputiterator);
		}
	
		/**
		 * Copies the elements in the container range into target container beginning.
		 * @param container source container.
		 * @param container1 destination container.
		 */
		public static void copy(Container container, Container container1)
		{
			// The returned destination position is discarded.
			copy(container.start(), container.finish(), new InsertIterator(container1));
	
		}
	
		/**
		 * Copies the elements in the bidirectional iterator range [bidirectionaliterator,
		 * bidirectionaliterator1) backwards into a range ending at bidirectionaliterator2.
		 * @param bidirectionaliterator source first.
		 * @param bidirectionaliterator1 source finish.
		 * @param bidirectionaliterator2 destination end.
		 * @return final position of iterator in destination sequence.
		 */
		public static OutputIterator copyBackward(BidirectionalIterator bidirectionaliterator, BidirectionalIterator bidirectionaliterator1, BidirectionalIterator bidirectionaliterator2)
		{
			// Starts at both ends and retreats before each put, so the last element is copied
			// first. The returned iterator points at the first written slot.
			BidirectionalIterator source = (BidirectionalIterator)bidirectionaliterator1.MemberwiseClone();
			BidirectionalIterator destination = (BidirectionalIterator)bidirectionaliterator2.MemberwiseClone();
			while (!(bidirectionaliterator.Equals(source)))
			{
				destination.retreat();
				source.retreat();
				destination.put(source.get());
			}
			return destination;
		}
	}
}
