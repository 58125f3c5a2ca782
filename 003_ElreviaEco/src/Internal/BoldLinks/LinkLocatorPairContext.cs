/*
 * Value-type record holding two object IDs and two new object locators, one for the link and one
 * for the other end.
 */
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldSystem;

namespace Elrevia.Eco.Internal.BoldLinks {
    [StructLayout(LayoutKind.Auto)]
    internal struct LinkLocatorPairContext {
        public TBoldObjectId Id1;
        public TBoldObjectId Id2;
        public TBoldObjectLocator NewLinkLocator;
        public TBoldObjectLocator NewOtherEndLocator;
    }
}
