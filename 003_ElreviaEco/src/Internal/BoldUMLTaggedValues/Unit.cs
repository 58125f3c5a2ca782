/*
 * Holds UML tag names and persistence tag values as static readonly strings that the static
 * constructor assigns. Unlike const, these values are read at runtime, so changing them does not
 * require rebuilding the code that reads them.
 */
namespace Elrevia.Eco.Internal.BoldUMLTaggedValues
{
	public class Unit
	{
		public static readonly string TAG_DOCUMENTATION;
		public static readonly string TAG_DERIVED;
		public static readonly string ENUM_TAG_PERSISTENCE;
		public static readonly string TAG_PERSISTENCE;
		public static readonly string TV_PERSISTENCE_PERSISTENT;
		public static readonly string TV_PERSISTENCE_TRANSIENT;
		static Unit()
		{
			TAG_DOCUMENTATION = "documentation";
			TAG_DERIVED = "derived";
			ENUM_TAG_PERSISTENCE = "PersistenceEnum";
			TAG_PERSISTENCE = "persistence";
			TV_PERSISTENCE_PERSISTENT = "persistent";
			TV_PERSISTENCE_TRANSIENT = "transient";
		}
	}
}
