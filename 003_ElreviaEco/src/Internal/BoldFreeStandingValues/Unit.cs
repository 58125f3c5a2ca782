/*
 * Holds two static slots for the free-standing values namespace: an int index and a shared
 * TBoldFreeStandingValue reference, neither of which is read or written elsewhere in this class.
 */
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldDefaultStreamNames;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldFreeStandingValuesConst;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldIndex;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BoldPortTemp;
using Elrevia.Eco.Internal.BoldStreams;
using Elrevia.Eco.Internal.BoldUtils;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;

namespace Elrevia.Eco.Internal.BoldFreeStandingValues
{
	public class Unit
	{
		internal static int CachedIndex;
		internal static TBoldFreeStandingValue SharedValue;
		static Unit()
		{
			// The static constructor runs before first use, so readers always see -1 and null
			// until other code assigns the fields.
			Unit.CachedIndex = -1;
			Unit.SharedValue = null;
		}
	}
}
