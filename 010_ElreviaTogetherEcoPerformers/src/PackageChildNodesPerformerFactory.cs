/*
 * Hands out a new PackageChildNodesPerformer on every createPerformer call.
 */
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

namespace Elrevia.Together.EcoPerformers
{
	public class PackageChildNodesPerformerFactory : PerformerFactory
	{
		public Performer createPerformer()
		{
			return new PackageChildNodesPerformer();
		}
	}
}
