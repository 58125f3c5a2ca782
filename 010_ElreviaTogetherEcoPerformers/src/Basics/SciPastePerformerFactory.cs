/*
 * Factory that returns a new SciPastePerformer on each createPerformer call.
 */
namespace Elrevia.Together.EcoPerformers.Basics{
	using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
	using Elrevia.Together.OpenAPI3.Model.Extension;

	public class SciPastePerformerFactory : PerformerFactory
	{
		public Performer createPerformer() 
		{
			return new SciPastePerformer();
		}
	}
}
