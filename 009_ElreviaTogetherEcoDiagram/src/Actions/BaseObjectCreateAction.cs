/*
 * Creates a new model element of the configured metaclass for a selected object and points that
 * object's Instantiates property at it. DoCanApply and DoApply both take the context's real
 * subject and find its container with FindContainer, so the check and the creation agree on where
 * the element goes. DoApply runs CanApply again before creating anything.
 */
using System;
using System.Reflection;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.EcoDiagram.Model.Diagram;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Elements;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.EcoDiagram.Util;
using Elrevia.Together.OpenAPI3.Diagram.Utils;
using Elrevia.Together.Core.Util;
using Elrevia.Studio.ToolsAPI;

namespace Elrevia.Together.EcoDiagram.Actions
{
	class BaseObjectCreateAction : BaseCreateNodeAction
	{
		public BaseObjectCreateAction(AbstractAction.ActionInitializer objInitializer, Assembly objAssembly, string sMenuGroupName, string sToolbarGroupName, string sMetaclass) : base(objInitializer, objAssembly, sMenuGroupName, sToolbarGroupName, sMetaclass)
		{
		}

		/// <summary>
		/// Returns true only when the standard checks pass, a real subject exists, its ReadOnly
		/// property is not exactly the string True (the comparison is case-sensitive), and the
		/// model helper allows the metaclass under the found container.
		/// </summary>
		protected override bool DoCanApply(IActionContext objContext)
		{
			bool objBool = false;
			if (base.StandardIsApplicable(objContext)) 
			{
					Element objElement = GetRealSubject(objContext);
					if (null != objElement && !bool.TrueString.Equals(((PropertyMap)objElement).getPropertyValue("ReadOnly"))) 
					{
						Entity objContainer = FindContainer(objElement);
						objBool = ModelActionHelper.CanCreate((Element)objContainer, m_sMetaclassToCreate);
					}
				
			}
			return objBool;
		}

		protected override bool DoApply(IActionContext objContext)
		{
			bool bSuccess = false;
			if (CanApply(objContext))
			{
				
				Entity objRealSubject = GetRealSubject(objContext);
				if (objRealSubject != null) 
				{
					// The new entity goes into the package or project above the subject, not under
					// the subject itself.
					Entity objPackage = FindContainer(objRealSubject);
					if (objPackage != null)
					{
						Entity objTemplate = objContext.Template;
                        Entity objCreatedEntity = ModelActionHelper.Create(((Element)objPackage).getUniqueName().getID(), m_sMetaclassToCreate, -1, objTemplate);                       
						// Success depends only on creation returning non-null. After creation, the
						// subject's Instantiates property gets the fully qualified name of the
						// created entity.
						if (null != objCreatedEntity)
						{

							EcoClass objInstantiatedEcoClass = ActionUtils.GetInstantiatedClass(objRealSubject);
							((PropertyMap)objRealSubject).setPropertyValue("Instantiates", FQNameUtils.GetElementFQN((Element)objCreatedEntity));
							
										
                            bSuccess = true;
						}
					}
				}
			}
			return bSuccess;
		}

		/// <summary>
		/// Climbs the parents until it reaches an element whose type code is 3. It returns that
		/// element's parent only when the parent's metaclass is EcoPackage or Project. It returns
		/// null if the walk runs out of parents or the parent has any other metaclass.
		/// </summary>
		private Entity FindContainer(Element objElement)
		{
			Entity objContainer = null;
			while ((null != objElement)  && (3 != objElement.getElementType()))
			{
					objElement = ((Element)objElement.getParent());
			}
			if (null != objElement)
			{
				Entity objPossibleContainer = ((Element)objElement).getParent();
				if (null != objPossibleContainer)
				{
					string sMetaclass = ((Element)objPossibleContainer).getUniqueName().getMetaclass();
					if ("EcoPackage".Equals(sMetaclass) || "Project".Equals(sMetaclass))
					{
						objContainer = objPossibleContainer;
					}
				}
			}

			return objContainer;
		}

	}
}
