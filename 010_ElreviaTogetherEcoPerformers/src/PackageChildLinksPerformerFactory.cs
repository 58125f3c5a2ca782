/*
 * Hands out a new PackageChildLinksPerformer on every createPerformer call.
 */
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

namespace Elrevia.Together.EcoPerformers
{
	public class PackageChildLinksPerformerFactory : PerformerFactory
	{
		public Performer createPerformer()
		{
			return new PackageChildLinksPerformer();
		}
	}
}
