/*
 * Finishes creating a diagram reference. The base steps run first. Then, for references to a
 * package, class or interface, the referenced entity's UIN is stored as ElementFQN and the new
 * diagram element is marked as a shortcut.
 */
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model;

namespace Elrevia.Together.EcoPerformers
{
	/// <summary>
	/// Summary description for DiagramClassRefCreatePerformer.
	/// </summary>
	public class DiagramClassRefCreatePerformer : BasicRefCreatePerformer
	{
		public DiagramClassRefCreatePerformer()
		{
		}

		protected override void AfterDoCreate(Reference objReference, ReferenceCollection objRefCollection, IDSElement objNewDSElement, PropertyMap template)
		{
			base.AfterDoCreate (objReference, objRefCollection, objNewDSElement, template);
			string sMetaclass = objReference.getUniqueName().getMetaclass();
			// References of any other metaclass get only the base handling.
			if (Metaclass.IsPackage(sMetaclass) || Metaclass.IsClass(sMetaclass) ||
				Metaclass.IsInterface(sMetaclass))
			{
				objNewDSElement.setProperty("ElementFQN", objReference.getEntity().getUniqueName().getUin());
				objNewDSElement.IsShortcut = true;
			}
		}
	}
}
