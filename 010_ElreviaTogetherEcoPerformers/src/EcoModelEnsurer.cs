/*
 * Finds the eco model for a SCI project, or creates one the first time it is asked for. A new
 * model gets a change callback that asks ModelAccess to process external changes for the model
 * element that matches the changed eco element. The callback is built with the project's own
 * entity, which it uses when no eco element is passed.
 */
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.SCI;
using Elrevia.SCI;

namespace Elrevia.Together.EcoPerformers
{
	public abstract class EcoModelEnsurer 
	{
		public static EcoModel GetEnsuredEcoModel(SciProject sciProject) 
		{
			EcoModel ecoModel = EcoModel.GetEcoModelForSciProject(sciProject);
			if (ecoModel == null) 
			{
				ecoModel = new EcoModel(sciProject, new EcoElementChanged( new ProjectCallBack(sciProject).NotifyCallback ));
			}
			return ecoModel;
		}

		private class ProjectCallBack
		{
			private Element element;

			public ProjectCallBack(SciProject sciProject) 
			{
				element = GetModelElement(sciProject);
			}

			public void NotifyCallback(EcoElement ecoElement) 
			{
				Element modelElement;
				if (null != ecoElement)
				{
					modelElement = EcoHelperImpl.FindModelElement(ecoElement);
				}
				else 
				{
					// With no eco element, the project entity looked up when the callback was
					// built is used; if that lookup found nothing, no changes are processed.
					modelElement = this.element;
				}
				if (null != modelElement)
				{
					ModelAccess.getInstance().ProcessExternalChanges (modelElement.getUniqueName().getID());
				}
			}

			private static Entity GetModelElement(SciProject project)
			{
				Element element = ModelAccess.getInstance().findElement (SciHelperAccess.SciHelper.getUin (project));
				// The "as" cast yields null when the found element is not an Entity.
				return element as Entity;
			}
		}
	}
}
