/*
 * Value-type record wrapping a single ID translation list, with runtime-chosen layout.
 */
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldId;

namespace Elrevia.Eco.Internal.BoldFreeStandingValues {
    [StructLayout(LayoutKind.Auto)]
    internal struct IdTranslationContext {
        public TBoldIDTranslationList IdTranslationList;
    }
}
