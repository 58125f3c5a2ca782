/*
 * Chains the enumerators passed to AddEnumerator into one sequence, in the order they were added.
 * MoveNext, Current and Reset all act on the enumerator at mIndex, which MoveNext advances when
 * that enumerator is exhausted.
 */
using System;
using System.Collections;

namespace Elrevia.Together.Util
{
	public class CompositeEnumerator : IEnumerator
	{
		private ArrayList mEnumerators = new ArrayList();
		private int mIndex = 0;
		

		public bool MoveNext ()
		{
			IEnumerator enumerator = GetCurrentEnumerator();
			while (enumerator != null) {
				if (enumerator.MoveNext()) {
					return true;
				}
				mIndex++;
				enumerator = GetCurrentEnumerator();
			}
			return false;
		}

		public object Current
		{
			get { return GetCurrentEnumerator().Current; }
		}

		public void Reset ()
		{
			IEnumerator enumerator = GetCurrentEnumerator();
			if (mIndex == 0) {
				if (enumerator != null) {
					enumerator.Reset();
				}
				return;
			}
			if (enumerator != null) {
				enumerator.Reset();
			}
			// Recursion resets each enumerator from the current index down to the first, leaving
			// mIndex at 0.
			mIndex--;
			Reset();
		}

		public void AddEnumerator (IEnumerator enumerator)
		{
			mEnumerators.Add(enumerator);
		}

		private IEnumerator GetCurrentEnumerator ()
		{
			if (mIndex >= mEnumerators.Count) {
				return null;
			}
			return (mEnumerators[mIndex] as IEnumerator);
		}
	}
}
