/*
 * Adds a method or a constructor to a class code element, choosing between them from the
 * template's Constructor property, and returns a unique-name descriptor for the new method.
 */
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.EcoPerformers
{
	/// <summary>
	/// Summary description for ClassCreateOperationPerformer.
	/// </summary>
	public class ClassCreateOperationPerformer : ClassCreateNodePerformer
	{
		protected override UniqueNameDescriptor CreateUNDescriptor(EcoClass parentClass)
		{
			UniqueNameDescriptor objUNDescriptor = null;

			// A missing template counts as Constructor false, and a template that lacks the
			// property also gives false.
			string sConstructorValue = (this.Template == null)?
				PropConverter.getInstance().Bool2Str(false) : this.Template.getPropertyValue("Constructor");
			bool bConstructor = (sConstructorValue == null)? false: PropConverter.getInstance().Str2Bool(sConstructorValue);

			EcoElement objNewEcoMethod = SciUtils.AddNewMethod(parentClass, bConstructor);

			// When AddNewMethod returns null, the method returns a null descriptor.
			if (objNewEcoMethod != null)
			{
				objUNDescriptor = EcoUtil.CreateUNDescriptor(objNewEcoMethod);
			}

			return objUNDescriptor;
		}
	}
}
