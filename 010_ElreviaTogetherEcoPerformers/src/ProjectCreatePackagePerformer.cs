/*
 * Creates a package under Parent and publishes its unique-name descriptor. When Parent has an eco
 * package, the new package goes inside it. Otherwise Parent is treated as a project, and the new
 * package is added to that project's eco model, which is created first if needed.
 */
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.EcoPerformers
{
	public class ProjectCreatePackagePerformer : ProjectCreatePerformer
	{
		protected override void DoCreate()
		{
			EcoPackage newPackage = null;

			EcoPackage ecoPackage = EcoHelperImpl.FindEcoElement(Parent) as EcoPackage;			

			if(ecoPackage != null)
			{
				newPackage = ecoPackage.AddNewPackage();
			}
			else // Parent is a project, its ecomodel may not have been synchronized
			{
				// The project is found by the domain of Parent's unique name; if none matches,
				// nothing is created.
				Elrevia.Together.OpenAPI3.IDECore.Project.IIdeProject prj = IdeCoreAccess.ProjectGroup.FindProject(Parent.getUniqueName().getDomain());
				if (prj == null) return;

				EcoModel model = EcoModelEnsurer.GetEnsuredEcoModel(prj.SciProject);
				if (model != null)
				{
					newPackage = model.AddNewPackage();
				}	
			}

			if(newPackage != null)
			{
				UniqueNameDescriptor uniqueName = Elrevia.Together.EcoPerformers.Basics.EcoUtil.CreateUNDescriptor(newPackage);
				if(uniqueName != null)
					SetDescriptor(uniqueName);
			}
		}
	}

}
