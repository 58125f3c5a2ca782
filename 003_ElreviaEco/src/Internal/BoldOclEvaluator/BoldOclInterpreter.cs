/*
 * Supplies two IComparer adapters that order TBoldOCLSortClass items by their SortArg through
 * Unit.CompareElements, one ascending and one descending.
 */
namespace Elrevia.Eco.Internal.BoldOclEvaluator {
    internal class TBoldInternalSortWrapper : System.Collections.IComparer {
        public int Compare(object Item1, object Item2) => Unit.CompareElements((Item1 as TBoldOCLSortClass).SortArg, (Item2 as TBoldOCLSortClass).SortArg);
    }
    internal class TBoldInternalReverseSortWrapper : System.Collections.IComparer {
        /// <summary>
        /// Negating the ascending result reverses the order; equal elements still compare as zero.
        /// </summary>
        public int Compare(object Item1, object Item2) => -Unit.CompareElements((Item1 as TBoldOCLSortClass).SortArg, (Item2 as TBoldOCLSortClass).SortArg);
    }
}
