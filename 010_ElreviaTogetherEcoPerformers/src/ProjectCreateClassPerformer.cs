/*
 * Adds a new class to the eco package behind Parent and publishes its unique-name descriptor. If
 * Parent has no eco package, or no descriptor is produced, nothing is set.
 */
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.EcoPerformers
{
	public class ProjectCreateClassPerformer : ProjectCreatePerformer
	{
		protected override void DoCreate()
		{
			EcoClass newClass = null;

			EcoPackage ecoPackage = EcoHelperImpl.FindEcoElement(Parent) as EcoPackage;

			if(ecoPackage != null)
			{
				newClass = ecoPackage.AddNewClass();
			}

			if(newClass != null)
			{
				UniqueNameDescriptor uniqueName = Elrevia.Together.EcoPerformers.Basics.EcoUtil.CreateUNDescriptor(newClass);
				if(uniqueName != null)
					SetDescriptor(uniqueName);
			}
		}
	}
}
