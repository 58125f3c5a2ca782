/*
 * Lists a package's children as unique-name descriptors: child packages first, then classes.
 * Children marked Deleted are skipped, and a non-package element yields no children.
 */
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.EcoPerformers
{
	public class PackageChildNodesPerformer : EcoChildNodesPerformer
	{
		protected override void DoGet(Entity objEntity)
		{
			EcoPackage ecoPackage = EcoUtil.FindCodeElement(objEntity) as EcoPackage;
			if (ecoPackage == null) return;

			foreach (EcoPackage ecoPackageChild in ecoPackage.Packages)
			{
				if(ecoPackageChild.Deleted) continue;

				AddDescriptor(EcoUtil.CreateUNDescriptor(ecoPackageChild));
			}

			foreach (EcoClass ecoClassChild in ecoPackage.Classes)
			{
				if(ecoClassChild.Deleted) continue;

				AddDescriptor(EcoUtil.CreateUNDescriptor(ecoClassChild));
			}
		}
	}
}
