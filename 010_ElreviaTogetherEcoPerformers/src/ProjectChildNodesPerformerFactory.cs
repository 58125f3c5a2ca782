/*
 * Hands out a new ProjectChildNodesPerformer on every createPerformer call. Because each call gets
 * its own instance, no performer state is shared between requests.
 */
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.Project;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.SCI;


namespace Elrevia.Together.EcoPerformers
{
	public class ProjectChildNodesPerformerFactory : PerformerFactory
	{
		public Performer createPerformer()
		{
			return new ProjectChildNodesPerformer();
		}
	}
}
