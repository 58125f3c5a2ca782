/*
 * Hands out a new ProjectPropertyPerformer on every createPerformer call.
 */
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

namespace Elrevia.Together.EcoPerformers
{
	public class ProjectPropertyPerformerFactory : PerformerFactory
	{
		public Performer createPerformer()
		{
			return new ProjectPropertyPerformer();
		}
	}
}
