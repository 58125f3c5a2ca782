/*
 * Comparison and swap callbacks that address items only by their two indices.
 */
namespace Elrevia.Eco.Internal.BoldSorter
{
    public delegate int TBoldSortCompare(int Index1, int Index2);
    public delegate void TBoldSortExchange(int Index1, int Index2);
}
