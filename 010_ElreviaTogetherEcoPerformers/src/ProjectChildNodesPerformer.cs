/*
 * Adds nothing to EcoChildNodesPerformer; all of its behaviour is inherited.
 */
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.EcoPerformers
{
	public class ProjectChildNodesPerformer : EcoChildNodesPerformer
	{		
	}
}
