/*
 * Abstract base that adds nothing to EcoCreateNodePerformer; the subclasses here supply DoCreate.
 */
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.EcoPerformers
{
	public abstract class ProjectCreatePerformer : EcoCreateNodePerformer
	{
	}
}
