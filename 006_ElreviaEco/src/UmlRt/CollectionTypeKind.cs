/*
 * Defines five collection kinds with fixed integer values zero through four.
 */
namespace Elrevia.Eco.UmlRt
{
    public enum CollectionTypeKind
    {
        Collection = 0,
        Bag = 1,
        Set = 2,
        Sequence = 3,
        OrderedSet = 4,
    }
}
