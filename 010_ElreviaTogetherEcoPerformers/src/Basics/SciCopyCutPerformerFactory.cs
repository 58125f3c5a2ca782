/*
 * Factory that returns a new SciCopyCutPerformer on each createPerformer call.
 */
namespace Elrevia.Together.EcoPerformers.Basics{
	using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
	using Elrevia.Together.OpenAPI3.Model.Extension;

	public class SciCopyCutPerformerFactory : PerformerFactory 
	{

		public Performer createPerformer() 
		{
			return new SciCopyCutPerformer();
		}

	}
}
