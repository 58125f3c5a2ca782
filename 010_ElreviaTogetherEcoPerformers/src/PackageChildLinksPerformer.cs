/*
 * Binds eco elements to model IDs after each perform step. After the base step, DoAfterPerform
 * finds the model element with the given ID and passes its eco element and that ID to
 * BindEcoObject.
 */
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.EcoPerformers
{
	public class PackageChildLinksPerformer : SciChildLinksPerformer
	{
		protected override void DoGet(Entity objEntity) 
		{		
			EcoPackage package = EcoUtil.FindCodeElement(objEntity) as EcoPackage;
			if (package == null) return;
		}

		protected override void DoAfterPerform(UniqueName objUniqueName, int nId)
		{
			base.DoAfterPerform(objUniqueName, nId);

			// A null unique name or a negative ID skips the binding.
			if((null == objUniqueName) || (nId < 0))
				return ;

			Element element = ModelAccess.getInstance().findElement (nId);

			if (element != null) 
			{
				EcoElement ecoElement = EcoHelperImpl.FindEcoElement(element);
				if (ecoElement != null)
				{
					EcoHelperImpl.BindEcoObject(ecoElement, nId);
				}
			}
		}
	}
}
