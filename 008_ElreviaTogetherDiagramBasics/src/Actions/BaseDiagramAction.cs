using System.Collections;
using System.Reflection;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Actions {
	/// <summary>
	/// Base class for all other diagram actions to inherit. Holds common functionality.
	/// </summary>
	public abstract class BaseDiagramAction : AbstractAction {
		/// <summary>
		/// Used only when no menu group name was given; a non-null name always takes precedence
		/// when the group is resolved.
		/// </summary>
		private IActionGroup m_objMnuGrp;
		private IActionGroup m_objToolGrp;

		/// <summary>
		/// Constructs a new diagram action with the given Assembly containing resources, menu group and toolbar group 
		/// for the action.
		/// </summary>
		/// <param name="objAssembly">Assembly containing resources for action</param>
		/// <param name="sMenuGroupName">The name of the menu group, or null if the action is not to be in a menu</param>
		/// <param name="sToolbarGroupName">The name of the toolbar group, or null if the action is not to be in a 
		/// toolbar</param>
		public BaseDiagramAction(Assembly objAssembly, string sMenuGroupName, string sToolbarGroupName) {
			// The names are resolved through the action registry each time the group is requested,
			// not when the action is constructed.
			this.m_sMenuGroupName = sMenuGroupName;
			this.m_sToolbarGroupName = sToolbarGroupName;
			base.m_ResourceAssembly = objAssembly;
		}

		/// <summary>
		/// Constructs the new diagram action with the given menu group and toolbar group for the action.
		/// </summary>
		/// <param name="objAssembly">Assembly containing resources for action</param>
		/// <param name="menuGroup">A menu group, or null if the action is not to be in a menu</param>
		/// <param name="toolbarGroup">A toolbar group, or null if the action is not to be in a toolbar</param>
		public BaseDiagramAction(Assembly objAssembly, IActionGroup menuGroup, 
										IActionGroup toolbarGroup) {
			// The group objects are stored directly, so the name fields stay null and
			// DoGetMenuGroup and DoGetToolbarGroup return these objects.
			base.m_ResourceAssembly = objAssembly;
			this.m_objMnuGrp = menuGroup;
			this.m_objToolGrp = toolbarGroup;
		}

		/// <summary>
		/// Constructs a new diagram action with the given Assembly containing resources, menu group and toolbar group 
		/// for the action. Also the ability to pass an ActionInitializer to the constructor is presented.
		/// </summary>
		/// <param name="objInitializer">ActionInitilizer used during thread-safe initialization</param>
		/// <param name="objAssembly">Assembly containing resources for action</param>
		/// <param name="sMenuGroupName">The name of the menu group, or null if the action is not to be in a menu</param>
		/// <param name="sToolbarGroupName">The name of the toolbar group, or null if the action is not to be in a 
		/// toolbar</param>
		public BaseDiagramAction(ActionInitializer objInitializer, Assembly objAssembly, string sMenuGroupName, 
										string sToolbarGroupName) : 
										base(objInitializer, objAssembly, sMenuGroupName, sToolbarGroupName) {
			// AbstractAction takes care of all the work here
		}

		/// <summary>
		/// Constructs a new diagram action with the given menu group and toolbar group 
		/// for the action. Also the ability to pass an ActionInitializer to the constructor is presented.
		/// </summary>
		/// <param name="objInitializer">ActionInitilizer used during thread-safe initialization</param>
		/// <param name="objAssembly">Assembly containing resources for action</param>
		/// <param name="menuGroup">A menu group, or null if the action is not to be in a menu</param>
		/// <param name="toolbarGroup">A toolbar group, or null if the action is not to be in a toolbar</param>
		public BaseDiagramAction(ActionInitializer objInitializer, Assembly objAssembly, IActionGroup menuGroup, 
										IActionGroup toolbarGroup) : base(objInitializer) {
			// Only the initializer goes to the base constructor, so the assembly and groups are
			// set here instead of through the named-group overload.
			base.m_ResourceAssembly = objAssembly;
			this.m_objMnuGrp = menuGroup;
			this.m_objToolGrp = toolbarGroup;
		}

		#region "Overridden Methods from AbstractAction"
		/// <summary>
		/// Called to get the menu-level group to which the action belongs, or null if the action does not belong 
		/// at the menu level.
		/// </summary>
		/// <returns>Menu-level group or null.</returns>
		protected override IActionGroup DoGetMenuGroup() {
			IActionGroup retValue = null;
			// A name wins over a stored group object; if both are null the action has no menu
			// group.
			if (this.m_sMenuGroupName != null) {
				retValue = ActionsAccess.ActionRegistry.GetGroup(this.m_sMenuGroupName);
			} else{
				retValue = this.m_objMnuGrp;
			}
			return retValue;
		}

		/// <summary>
		/// Called to get the toolbar-level group to which the action belongs, or null if the action does not belong 
		/// at the toolbar level.
		/// </summary>
		/// <returns>Toolbar-level group or null.</returns>
		protected override IActionGroup DoGetToolbarGroup() {
			IActionGroup retValue = null;
			// Same precedence as the menu group: a non-null name is looked up in the registry,
			// otherwise the stored object, possibly null, is returned.
			if (this.m_sToolbarGroupName != null) {
				retValue = ActionsAccess.ActionRegistry.GetGroup(this.m_sToolbarGroupName);
			} else {
				retValue = this.m_objToolGrp;
			}
			return retValue;
		}
		#endregion

		#region "Supporting Methods"
		/// <summary>
		/// Based on the action context passed by the action framework, an Entity has been added 
		/// as a key/value pair in the context's Hashtable of additional parameters. This method adds a key/value pair
		/// of element properties to the ElementProperties element property on
		/// that entity that can be used to retrieve them to pass onto the entity created by this action.
		/// </summary>
		/// <param name="context">The current action context</param>
		/// <param name="propName">The property name to add</param>
		/// <param name="propValue">The property value to add</param>
		protected void AddElementPropertyToContext(IActionContext context, string propName, string propValue) {
			// Null names or values are ignored silently rather than stored, so a caller cannot
			// clear a property through this method.
			if (propName != null && propValue != null) {
				Hashtable htblElemProps = GetElementProperties(context);
				if (htblElemProps != null) {
					// Assigning through the indexer replaces an existing value with the same name
					// instead of throwing on a duplicate key.
					htblElemProps[propName] = propValue;
				}
			}
		}

		/// <summary>
		/// Given the action context from the action frame; extracts the corresponding model Entity for this action. If the
		/// subject is a Reference, gets the Entity associated with it; if it is a class or an interface, returns it as an Entity.
		/// </summary>
		/// <param name="context">The current action context</param>
		/// <returns>Entity that the subject refers to; null if the subject is neither a Reference or an Entity</returns>
		protected Entity GetRealSubject(IActionContext context) {
			Entity subject = null;
			if (context != null) {
				Element funcSubject = context.Subject;
				if (funcSubject != null) {
					// The element type is a numeric code; only the codes for reference, class and
					// interface yield a subject, and every other type leaves it null.
					int elemType = funcSubject.getElementType();
					switch (elemType) {
						case 4: // reference
							// The as cast guards against an element that reports the reference
							// code without implementing Reference.
							Reference refFuncSubject = funcSubject as Reference;
							if (refFuncSubject != null) {
								// A reference resolves to the entity it points to, so callers
								// always receive the model class or interface rather than its
								// diagram reference.
								subject = refFuncSubject.getEntity();
							}
							break;
						case 2: // class
						case 3: // interface
							subject = funcSubject as Entity;
							break;
					}
				}
			}
			return subject;
		}

		/// <summary>
		/// Given the action context from the action frame, extracts the corresponding template. If the template is
		/// not available, then we need to generate an empty one and return it.
		/// </summary>
		/// <param name="context">The current action context</param>
		/// <returns>template we are given; a new one if we are not given one.</returns>
		protected Entity GetTemplate(IActionContext context) {
			// Dereferences the context directly, so unlike GetRealSubject a null context is not
			// tolerated here.
			Entity retValue = context.Template;
			if (retValue == null) {
				retValue = ModelAccess.getInstance().createReferenceCollectionTemplate();
				Hashtable htTemplate = new Hashtable();
				// Registering the new template under the "$template" key in the context parameters
				// lets later calls on the same context find it instead of creating a second
				// template.
				htTemplate["$template"] = retValue;
				ActionsAccess.ContextCreator.AddContextParameters(context, htTemplate);
			}
			return retValue;
		}

		/// <summary>
		/// Given the action context from the action frame, extracts the ElementProperties element property
		/// on the template Entity associated with the action context. Actually, it extracts it and creates
		/// it if it does not exist.
		/// </summary>
		/// <param name="context">The current action context</param>
		/// <returns>The hash containing the element properties</returns>
		private Hashtable GetElementProperties(IActionContext context) {
			Entity template = GetTemplate(context);
			// A value that is missing or is not a Hashtable is treated the same way and replaced
			// by a new table.
			Hashtable htblElemProps = template.getObjectPropertyValue("ElementProperties") 
											as Hashtable;
			if (htblElemProps == null) {
				htblElemProps = new Hashtable();
				// The new table is stored on the template right away, so values added to it are
				// kept with the template.
				template.setObjectPropertyValue("ElementProperties", htblElemProps);
			}
			return htblElemProps;
		}

		#endregion
	}
}
