using System;
using System.Collections;

namespace Elrevia.Together.DiagramBasics.Util
{
	/// <summary>
	/// Provides enumeration by the target list in reverse order (lastItem->firstItem)
	/// </summary>
	public class ReverseListEnumerator : IEnumerator
	{
		/// <summary>
		/// list over which the enumeration is running
		/// </summary>
		private IList list;
		/// <summary>
		/// current item position
		/// </summary>
		int cPosition;

		/// <summary>
		/// constructor
		/// </summary>
		public ReverseListEnumerator(IList l) { list = l; Reset(); }

		/// <summary>
		/// See IEnumerator.MoveNext
		/// </summary>
		public bool MoveNext() {
			// Starting from Count, the first MoveNext gives the last index. MoveNext returns false
			// once index 0 has been passed.
			if(this.cPosition > 0) {this.cPosition--; return true; }
			return false;
		}

		/// <summary>
		/// See IEnumerator.Reset
		/// </summary>
		public void Reset() { this.cPosition = list.Count; }

		/// <summary>
		/// See IEnumerator.Current
		/// </summary>
		public object Current {
			get {
				// Before MoveNext the position equals Count. Once the list is exhausted, index 0
				// is returned again. If the list size changes, the check and the indexing both go
				// out of step.
				if(this.cPosition == this.list.Count) {
					throw new System.InvalidOperationException("Enumerator is not open yet"); }
				return this.list[this.cPosition];
			}
		}
	}
}
