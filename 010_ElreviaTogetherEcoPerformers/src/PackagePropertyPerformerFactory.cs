/*
 * Hands out a new PackagePropertyPerformer on every createPerformer call.
 */
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

namespace Elrevia.Together.EcoPerformers
{
	public class PackagePropertyPerformerFactory : PerformerFactory
	{
		public Performer createPerformer()
		{
			return new PackagePropertyPerformer();
		}
	}
}
