/*
 * Creates nodes of the metaclass given at construction, first setting the template's Visibility to
 * public and then passing control to the base node-creation action.
 */
namespace Elrevia.Together.EcoDiagram.Actions
{
	using System.Reflection;
	using Elrevia.Together.DiagramBasics.Actions;
	using Elrevia.Together.OpenAPI3.Actions;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.Properties;
	using Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction;
	
	internal class BaseCreateCodeElementAction : BaseCreateNodeAction
	{
		public BaseCreateCodeElementAction(ActionInitializer objInitializer, Assembly objAssembly, string sMenuGroupName,
										 string sToolbarGroupName, string sMetaclass)
			: base(objInitializer,objAssembly,sMenuGroupName,sToolbarGroupName,sMetaclass)
		{}
		
		protected override bool DoApply(IActionContext objContext)
		{
			// The default is written into the same template the base DoApply goes on to use, so it
			// must be set before that call.
			Entity objTemplate = GetTemplate(objContext);
			
			// Apply defaults to template
			objTemplate.setPropertyValue("Visibility", PropertiesValue.VisibilityType.PUBLIC);
			
			// Carry on with creation
			return base.DoApply(objContext);
		}
	}
}
