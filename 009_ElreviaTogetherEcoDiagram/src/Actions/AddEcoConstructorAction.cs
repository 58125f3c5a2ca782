/*
 * Adds a public constructor operation to a class node. The action is offered only when the base
 * node-creation check passes, a real subject entity is found, and that entity has no constructor
 * yet. On apply, the template is first marked as a public constructor and then handed to the base
 * creation. DoCustomCheck and PrepareContext are virtual, so a subclass can change the check or
 * the template defaults.
 */
namespace Elrevia.Together.EcoDiagram.Actions
{
	using System;
	using System.Reflection;
	using Elrevia.Together.OpenAPI3.Model.Enums;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.Actions;
	using Elrevia.Together.OpenAPI3.Properties;
	using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
	using Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction;
	using Elrevia.Together.ModelBasics.BasicPerformers;
	using Elrevia.Together.DiagramBasics;
	using Elrevia.Together.DiagramBasics.Actions;
	
	
	internal class AddEcoConstructorAction : BaseCreateNodeAction
	{
		/// <summary>
		/// No toolbar group is passed, and the created node's metaclass is fixed to "EcoOperation".
		/// </summary>
		public AddEcoConstructorAction(ActionInitializer objInitializer,
												Assembly objAssembly, string sMenuGroupName):
			base(objInitializer, objAssembly, sMenuGroupName, null, "EcoOperation")
		{} // constructor 'AddEcoConstructorAction'
		
		protected override bool DoCanApply(IActionContext objContext)
		{
			bool applicable = false;
			if (base.DoCanApply(objContext) == true)
			{
				// A null subject makes the action unavailable rather than failing in the
				// constructor scan.
				Entity objClass = GetRealSubject(objContext);
				if ((objClass != null) && (DoCustomCheck(objClass)))
				{
					applicable = true;
				}
			}
			return applicable;
		} // method 'DoCanApply'
		
		protected override bool DoApply(IActionContext objContext)
		{
			// PrepareContext must run before base.DoApply so the template already carries the
			// constructor and visibility values when the node is created.
			PrepareContext(objContext);
			return base.DoApply(objContext);
		} // method 'DoApply'
		
		protected virtual bool DoCustomCheck(Entity objClass)
		{
			return !ClassHasConstructor(objClass);
		} // method 'DoCustomCheck'

		protected virtual void PrepareContext(IActionContext objContext)
		{
			Entity objTemplate = GetTemplate(objContext);
			objTemplate.setPropertyValue("Constructor", Boolean.TrueString);
			objTemplate.setPropertyValue("Visibility", PropertiesValue.VisibilityType.PUBLIC);
		} // method 'PrepareContext'
		
		/// <summary>
		/// Scans direct children and stops at the first match; deleted children and operations
		/// whose "Constructor" converts to false are ignored, so a class with none returns false.
		/// </summary>
		private bool ClassHasConstructor(Entity poClass)
		{
			bool ret = false;
			EntityEnumeration poEntityEnum = poClass.childEntities();
			while (poEntityEnum.hasMoreElements())
			{
				Entity childElement = poEntityEnum.next();
				if (!childElement.isDeleted()
					&& "EcoOperation".Equals(childElement.getUniqueName().getMetaclass())
					&& PropConverter.getInstance().Str2Bool(childElement.getPropertyValue("Constructor")))
				{
					ret = true;
					break;
				}
			}
			return ret;
		} // method 'ClassHasConstructor'

	} // class 'AddEcoConstructorAction'
} // namespace
