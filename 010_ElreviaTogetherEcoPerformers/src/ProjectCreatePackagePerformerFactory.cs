/*
 * Hands out a new ProjectCreatePackagePerformer on every createPerformer call.
 */
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

namespace Elrevia.Together.EcoPerformers
{
	public class ProjectCreatePackagePerformerFactory : PerformerFactory
	{		
		public Performer createPerformer()
		{
			return new ProjectCreatePackagePerformer();
		}
	}
}
