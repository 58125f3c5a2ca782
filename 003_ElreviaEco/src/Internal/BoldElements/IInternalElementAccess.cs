/*
 * Contract for objects that can hand out an underlying TBoldElement.
 */
namespace Elrevia.Eco.Internal.BoldElements {
    public interface IInternalElementAccess {
        TBoldElement GetInternalElement();
    }
}
