/*
 * Value-type record with current and new other-end ID lists and a PreChangeCalled flag.
 */
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldId;

namespace Elrevia.Eco.Internal.BoldLinks {
    [StructLayout(LayoutKind.Auto)]
    internal struct OtherEndListContext {
        public TBoldObjectIdList ListOfOtherEnd;
        public TBoldObjectIdList NewListOfOtherEnd;
        public bool PreChangeCalled;
    }
}
