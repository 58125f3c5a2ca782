/*
 * Holds the string constants for tagged values: a prefix, tag names for derivation, derived
 * settability, alias and persistence, the true and false strings, and the two persistence values.
 */
namespace Elrevia.Together.EcoSourceModel
{
	/// <summary>
	/// Summary description for EcoTaggedValueConst.
	/// </summary>
	public struct EcoTaggedValueConst
	{
		public const string TAGGEDVALUEPREFIX = "[TV]";
		#region Tagged values available.
		// OCL Tagged Values
		public const string TAG_DERIVED = "derived";
		public const string TAG_DERIVEDSETTABLE = "Eco.DerivedSettable";

		public const string TAG_ALIAS = "Ts.Alias";

		public const string TrueString = "true";
		public const string FalseString = "false";

		public const string TAG_PERSISTENCE = "persistence";

		public const string sTVPersistence_Persistent = "persistent";
		public const string sTVPersistence_Transient = "transient";
		#endregion
	}
}
