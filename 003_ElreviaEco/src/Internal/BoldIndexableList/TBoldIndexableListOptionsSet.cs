/*
 * Flags form of the list options: each member's bit is 1 shifted by its ordinal, so
 * iloSupportsNil, ordinal 3, is 8.
 */
using System;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldIndexableList {
    [Serializable]
    [Flags]
    [TSetElementType(typeof(TBoldIndexableListOptions))]
    public enum TBoldIndexableListOptionsSet : byte {
        iloOwnsEntries = 1,
        iloDestroying = 2,
        iloKnowsSupportsNil = 4,
        iloSupportsNil = 8,
    }
}
