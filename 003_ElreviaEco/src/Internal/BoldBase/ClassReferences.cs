/*
 * Gives the nested class ci a static ci field, bev.
 */
namespace Elrevia.Eco.Internal.BoldBase
{
	public partial class TBoldFlaggedObject
	{
		public partial class ci
		{
			public static ci bev;
		}
	}
}
