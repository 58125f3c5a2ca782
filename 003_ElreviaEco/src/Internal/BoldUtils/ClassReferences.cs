/*
 * Adds to the partial EAbort.db a static field of its own type, unassigned here.
 */
namespace Elrevia.Eco.Internal.BoldUtils
{
	public partial class EAbort
	{
		public partial class db
		{
			public static db bfo;
		}
	}
}
