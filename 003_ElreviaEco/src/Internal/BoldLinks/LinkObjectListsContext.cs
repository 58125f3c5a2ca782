/*
 * Value-type record pairing current and new ID lists for link objects and other ends, plus a
 * PreChangeCalled flag.
 */
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldId;

namespace Elrevia.Eco.Internal.BoldLinks {
    [StructLayout(LayoutKind.Auto)]
    internal struct LinkObjectListsContext {
        public TBoldObjectIdList ListOfLinkObjects;
        public TBoldObjectIdList ListOfOtherEnd;
        public TBoldObjectIdList NewListOfLinkObjects;
        public TBoldObjectIdList NewListOfOtherEnd;
        public bool PreChangeCalled;
    }
}
