using Elrevia.Eco.Internal.BoldHashIndexes;

namespace Elrevia.Eco.Internal.BoldStringId
{
	public class Unit
	{
		/// <summary>Set once the string id streamer is registered.</summary>
		internal static bool cns;

		/// <summary>The hash of a string id's value, case dependent as its comparison is.</summary>
		internal static uint a(string Value) => TBoldStringKey.HashString(TBoldStringKey.dv.bgh, Value, TBoldStringCompareMode.bscCaseDependent);
	}
}
