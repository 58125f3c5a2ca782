/*
 * Byte enum of iterator kinds; OclNoIterator is zero, and the nine iterators follow, numbered one
 * to nine.
 */
namespace Elrevia.Eco.Internal.BoldOclClasses {
    public enum TBoldOCLIteratorSpecifier : byte {
        OclNoIterator = 0,
        OclSelect = 1,
        OclReject = 2,
        OCLCollect = 3,
        OclIterate = 4,
        OclExists = 5,
        OclForAll = 6,
        OclOrderBy = 7,
        OclOrderDescending = 8,
        OclUnique = 9,
    }
}
