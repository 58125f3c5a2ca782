/*
 * Provides an ordinal prefix test and a static CurrentIndex that the static constructor starts at
 * -1 before any other access.
 */
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldDefaultTaggedValues;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Internal.BoldIndex;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BoldMoldConsts;
using Elrevia.Eco.Internal.BoldPortTemp;
using Elrevia.Eco.Internal.BoldTaggedValueSupport;
using Elrevia.Eco.Internal.BoldUMLTaggedValues;
using Elrevia.Eco.Internal.BoldUMLTypes;
using Elrevia.Eco.Internal.BoldUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Eco.Internal.BoldMeta
{
	public class Unit
	{
		internal static int CurrentIndex;
		/// <summary>
		/// Null text or prefix counts as empty, and the length check runs first so Substring never
		/// goes past the end: ("Cu","Cust") is false, ("Customer","Cust") true, (null,null) true.
		/// </summary>
		internal static bool StartsWith(string text, string prefix)
		{
			int result;
			if ((text?.Length ?? 0) < (prefix?.Length ?? 0) || string.CompareOrdinal(prefix ?? string.Empty, (text ?? string.Empty).Substring(0, prefix?.Length ?? 0)) != 0)
				result = 0;
			else
				result = 1;
			return result != 0;
		}
		static Unit()
		{
			Unit.CurrentIndex = -1;
		}
	}
}
