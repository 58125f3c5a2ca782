/*
 * Hands out a new ProjectCreateClassPerformer on every createPerformer call.
 */
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

namespace Elrevia.Together.EcoPerformers
{
	public class PackageCreateClassPerformerFactory : PerformerFactory
	{
		public Performer createPerformer()
		{
			return new ProjectCreateClassPerformer();
		}
	}
}
