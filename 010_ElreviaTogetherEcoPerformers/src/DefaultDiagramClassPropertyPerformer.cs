/*
 * Supplies properties for a class diagram: its $name comes from the parent entity when one exists,
 * and every other property is left to the base diagram performer.
 */
using Elrevia.Together.ModelBasics.DesignPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.EcoPerformers
{
	/// <summary>
	/// Summary description for DefaultDiagramClassPropertyPerformer.
	/// </summary>
	public class DefaultDiagramClassPropertyPerformer : DMDiagramPropertyPerformer
	{
		protected override string DoGetValue(Element objElement, string sPropName)
		{
			string sValue = "";
			switch (sPropName)
			{
				case "$name":
					Entity objEntity = objElement.getParent();
					if(objEntity != null)
					{
						sValue = objEntity.getPropertyValue(sPropName);
					}
					else
					{
						// Without a parent, the name comes from the element's own unique name.
						sValue = objElement.getUniqueName().getName();
					}		
					break;

				default:
					sValue = base.DoGetValue(objElement, sPropName);
					break;
			}
			return sValue;
		}
	}
}
