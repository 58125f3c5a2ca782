/*
 * Value-type record wrapping one region lookup named AdditionalRegions.
 */
using System.Runtime.InteropServices;

namespace Elrevia.Eco.Internal.BoldLockRegions {
    [StructLayout(LayoutKind.Auto)]
    internal struct AdditionalRegionsContext {
        public TBoldRegionLookup AdditionalRegions;
    }
}
