/*
 * Value-type record bundling three region lookups, for regions, already expanded ones and already
 * known ones, with one region core definition.
 */
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldRegionDefinitions;

namespace Elrevia.Eco.Internal.BoldLockRegions {
    [StructLayout(LayoutKind.Auto)]
    internal struct RegionExpansionContext {
        public TBoldRegionLookup Regions;
        public TBoldRegionCoreDefinition CoreDef;
        public TBoldRegionLookup AlreadyExpandedRegions;
        public TBoldRegionLookup AlreadyKnownRegions;
    }
}
