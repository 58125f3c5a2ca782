/*
 * Creates a new class member as a sibling of the selected one. Both the availability check and the
 * creation use the selected element's parent as the container. The template's Visibility is set to
 * public before the node is created.
 */
using System.Reflection;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.EcoDiagram.Actions
{
	public class CreateMemberAction : BaseCreateNodeAction
	{
		public CreateMemberAction(AbstractAction.ActionInitializer objInitializer, Assembly objAssembly, string sMenuGroupName, string sToolbarGroupName, string sMetaclassToCreate) : base(objInitializer, objAssembly, sMenuGroupName, sToolbarGroupName, sMetaclassToCreate)
		{
		
		}

		/// <summary>
		/// True only when the standard checks pass, the subject exists, its ReadOnly property is
		/// not exactly True, and its parent may hold the configured metaclass.
		/// </summary>
		protected override bool DoCanApply(IActionContext objContext)
		{
			bool bResult = false;
			if (base.StandardIsApplicable(objContext)) 
			{
				Entity objRealSubject = GetRealSubject(objContext);
				if (null != objRealSubject && !bool.TrueString.Equals(((PropertyMap)objRealSubject).getPropertyValue("ReadOnly"))) 
				{
					Entity objParent = ((Element)objRealSubject).getParent();
					if (null != objParent) 
					{
						bResult = ModelActionHelper.CanCreate((Element)objParent, m_sMetaclassToCreate);
					}
				}
			}
			return bResult;
		}

		protected override bool DoApply(IActionContext objContext)
		{
			bool bResult = false;
			if (CanApply(objContext)) 
			{
				// Visibility is set on the template before the subject and parent are checked, so
				// the template changes even when no node is created.
				Entity objTemplate = GetTemplate(objContext);
				((PropertyMap)objTemplate).setPropertyValue("Visibility", "public");
				Entity objRealSubject = GetRealSubject(objContext);
				if (null != objRealSubject) 
				{
					Entity objParent = ((Element)objRealSubject).getParent();
					if (null != objParent) 
					{
						// The result is whatever base.CreateNode returns for the parent; a missing
						// subject or parent leaves it false.
						bResult = base.CreateNode((Element)objParent, objContext);
					}
				}
			}
			return bResult;
		}
	}
}
