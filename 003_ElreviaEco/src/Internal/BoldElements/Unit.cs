/*
 * Declares bit-flag and bit-field constants for packed state words, plus one shared factory slot.
 * Two-bit and three-bit fields sit in bits 24 to 30, each placed by a shift and isolated by a
 * mask. Single-bit flags use bits 0 to 17 and are grouped in blocks that reuse the same values.
 * EvaluatorFactory is the only mutable state: a public static field that starts out null.
 */
namespace Elrevia.Eco.Internal.BoldElements
{
    using Elrevia.Delphi;
    using System.Windows.Forms;
    using Elrevia.Eco.Internal.BoldIndexableList;
    using Elrevia.Eco.Internal.BoldHashIndexes;
    using Elrevia.Eco.Internal.BoldUtils;


    public class Unit
    {
        /// <summary>
        /// To read a field, AND the word with the mask and shift right. For a word of 0x02000000,
        /// (x &amp; BoldPersistenceStateMask) &gt;&gt; BoldPSShift gives 2; the three-bit masks
        /// give values from 0 to 7. BoldExistenceStateMask and BoldDuplicateModeMask cover the same
        /// bits, 26 and 27. BoldDefaultRegionModeMask spans bits 24 to 26, overlapping both of them
        /// and the persistence bits.
        /// </summary>
        public const byte BoldPSShift = 24;
        public const uint BoldPersistenceStateMask = 3u << BoldPSShift;
        public const byte BoldESShift = 26;
        public const uint BoldExistenceStateMask = 3u << BoldESShift;
        public const byte BoldDMShift = 26;
        public const uint BoldDuplicateModeMask = 3u << BoldDMShift;
        public const byte BoldDSShift = 28;
        public const uint BoldDerivationStateMask = 7u << BoldDSShift;
        public const byte BoldDefaultRegionModeShift = 24;
        public const uint BoldDefaultRegionModeMask = 7u << BoldDefaultRegionModeShift;

        /// <summary>
        /// Blocks separated by blank lines reuse values; for example, 16 is befInDirtyList here and
        /// befDerived below. Test a word only with constants from its own block. In C#, combining
        /// byte or ushort constants with | yields an int, so storing the result in a narrower type
        /// needs a cast.
        /// </summary>
        public const byte befImmutable = 1;
        public const byte befPersistent = 4;
        public const byte befTouched = 8;
        public const byte befInDirtyList = 16;
        public const byte befMemberModified = 32;
        public const byte befMemberModifiedKnown = 64;
        public const byte befObjectReadOnly = 128;
        public const ushort befObjectWasCreatedNew = 256;
        public const ushort befStoresTimeStamp = 512;

        public const byte befDerived = 16;
        public const byte befHasDeriver = 32;
        public const byte befMemberReadOnly = 64;
        public const byte befHasRtInfo = 128;
        public const ushort befEnsuringCurrent = 256;
        public const ushort befOwnedByObject = 512;
        public const ushort befAdjusted = 1024;
        public const ushort befSubscribeToObjectsInList = 2048;
        public const ushort befSubscribeToLocatorsInList = 4096;
        public const ushort befHasOldValues = 1024;

        public const byte befSystemPersistent = 4;
        public const byte befSystemIsRunnable = 8;
        public const byte befEnforceOptimisticLocking = 16;
        public const byte befUpdateWholeObjects = 32;
        public const byte befGenerateDefaultRegions = 64;

        public const byte befClassPersistent = 4;
        public const byte befHasSubclasses = 8;
        public const byte befIsAbstract = 16;
        public const byte befIsLinkClass = 64;
        public const byte befClassToBeRemoved = 128;
        public const ushort befVersioned = 256;
        public const ushort befGenerateDefaultRegion = 512;

        public const byte befMemberPersistent = 4;
        public const byte befDelayedFetch = 8;
        public const byte befIsStoredInObject = 16;
        public const byte befIsMultiRole = 32;
        public const byte befIsSingleRole = 64;
        public const byte befIsDerived = 128;
        public const ushort befIsReverseDerived = 256;
        public const ushort befIsNonVersionedInVersionedClass = 512;
        public const ushort befMemberToBeRemoved = 1024;
        public const ushort befIsIndirect = 2048;
        public const ushort befIsNavigable = 4096;
        public const ushort befIsOrdered = 8192;
        public const ushort befOtherEndOrdered = 16384;
        public const ushort befMandatory = 32768;
        /// <summary>
        /// From here the values exceed 65535, which is why they are uint. The highest, 131072, is
        /// bit 17, well below the fields that start at bit 24.
        /// </summary>
        public const uint befForceOtherEnd = 65536;
        public const uint befQualifiedMulti = 131072;

        public const ushort befHasInitalvalue = 2048;
        public const ushort befInitialValueNull = 4096;
        public const ushort befAllowNull = 8192;
        
        /// <summary>
        /// Shared by all code in the process. It stays null until something assigns it, so any
        /// reader has to allow for null.
        /// </summary>
        public static   IEvaluatorFactory EvaluatorFactory  =   null    ;
    }
}
