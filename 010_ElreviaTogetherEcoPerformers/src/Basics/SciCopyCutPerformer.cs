/*
 * Copy/cut performer built on the basic one, whose custom copy/cut check returns false for every
 * clipboard item it is given.
 */
namespace Elrevia.Together.EcoPerformers.Basics
{
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;
    using Elrevia.Together.EcoSourceModel;
    using Elrevia.Together.ModelBasics.BasicPerformers;

	public class SciCopyCutPerformer : BasicCopyCutPerformer 
	{
		public SciCopyCutPerformer()
        {
        }

		protected  override  bool DoCustomCanCopyCut(IModelClipboardItem objItem)
        {
			bool canCopyCutResult = false;
			return canCopyCutResult;
		}
	}
}
