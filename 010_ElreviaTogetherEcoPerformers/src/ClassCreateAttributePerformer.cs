/*
 * Adds a new attribute to the given class code element when a class node is created, and returns a
 * unique-name descriptor built from that new attribute.
 */
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.EcoPerformers
{
	/// <summary>
	/// Summary description for ClassCreateAttributePerformer.
	/// </summary>
	public class ClassCreateAttributePerformer : ClassCreateNodePerformer
	{
		protected override UniqueNameDescriptor CreateUNDescriptor(EcoClass parentClass)
		{
			UniqueNameDescriptor objUNDescriptor = null;			
			EcoUtil.FindCMElementByTemplateID("AttrTypeID", this.Template);

			EcoElement objNewEcoAttribute = SciUtils.AddNewAttribute(parentClass);
			// The descriptor wraps the attribute just added to parentClass.
			objUNDescriptor = EcoUtil.CreateUNDescriptor(objNewEcoAttribute);
			return objUNDescriptor;
		}
	}
}
