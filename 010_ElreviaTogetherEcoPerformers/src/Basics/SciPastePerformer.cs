/*
 * Paste performer that adds nothing to BasicPastePerformer beyond a public constructor.
 */
namespace Elrevia.Together.EcoPerformers.Basics{
    using Elrevia.Together.ModelBasics.BasicPerformers;

	public class SciPastePerformer : BasicPastePerformer 
	{
		public SciPastePerformer() 
		{
		}
	}
}
