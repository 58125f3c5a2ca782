/*
 * Builds the Eco class and package diagram actions and registers them with an
 * ActionExtensionProvider. Each action comes from a static property getter. The getter fills an
 * ActionInitializer with an id, a kind, UI resource keys, use areas, priorities and the diagrams
 * or subjects the action applies to, then wraps it in a concrete action class. RegisterActions
 * adds those actions. RegisterActionInfos binds generic ids such as $delete or $rename_element to
 * metaclass lists. RegisterActionGroup adds one menu group. The three methods read only static
 * state and can be called independently.
 */
using System.Reflection;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.EcoDiagram.Model.Diagram;
using Elrevia.Together.EcoDiagram.Resources;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Elements;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.SCI;
using Elrevia.Together.EcoDiagram.Util;
using Elrevia.Together.OpenAPI3.Diagram.Utils;
using Elrevia.Together.Core.Util;
using Elrevia.Together.OpenAPI3.Core;

namespace Elrevia.Together.EcoDiagram.Actions 
{
	/// <summary>
	/// Holds only static members and is abstract, so it cannot be instantiated directly; it just
	/// groups the registration code.
	/// </summary>
	internal abstract class ClassDiagramActions
	{

		/// <summary>
		/// Assembly that contains ClassDiagramToolboxAction. Every action built below receives it
		/// except the two link actions.
		/// </summary>
		private static Assembly CLASS_DIAGRAM_ASSEMBLY = typeof(ClassDiagramToolboxAction).Assembly;
		/// <summary>
		/// Assembly of DiagramActionGroup; used only by the generalization and association link
		/// actions.
		/// </summary>
		private static Assembly DIAGRAM_ASSEMBLY = typeof(Elrevia.Together.DiagramBasics.Actions.DiagramActionGroup).Assembly;

		/// <summary>
		/// Metaclasses that get $delete_from_view; the same array also serves as the
		/// $add_as_shortcut list.
		/// </summary>
		private static readonly string[] DELETE_FROM_DIAGRAM_METACLASSES = 
		{ 
			"EcoClass", "EcoPackage" 
		};

		/// <summary>
		/// Metaclasses that get the generic $delete action, including both diagram kinds and both
		/// link kinds; the same array backs $select_element_in_model_view.
		/// </summary>
		private static readonly string[] DELETE_METACLASSES = 
		{
			"EcoClass", "EcoPackage",  
			"EcoAttribute" , "EcoOperation", 
			"Class Diagram", "Package Diagram" ,
			"EcoAssociation Link","EcoGeneralization Link" 
		};

		/// <summary>
		/// Subjects for $add_newitem. Unlike the delete lists, it includes Project and leaves out
		/// members and links.
		/// </summary>
		private static readonly string[] ADD_NEWITEM_METACLASSES = 
		{
			"EcoClass", "EcoPackage", "Project",
			"Class Diagram", "Package Diagram"
		};

		/// <summary>
		/// Points to the same array instance, not a copy, so changing one list changes the other.
		/// Static initializers run in text order, so this line must stay below
		/// DELETE_FROM_DIAGRAM_METACLASSES or it would capture null.
		/// </summary>
		private static readonly string[] ADD_AS_SHORTCUT_METACLASSES = DELETE_FROM_DIAGRAM_METACLASSES;

		/// <summary>
		/// Same aliasing as above: it shares DELETE_METACLASSES and must be declared after it.
		/// </summary>
		private static readonly string[] SELECT_IN_MODEL_VIEW_METACLASSES = DELETE_METACLASSES;

		private static readonly string[] OPEN_DIAGRAM_SUBJECTS = { "Class Diagram" ,"Package Diagram"  };

		/// <summary>
		/// The same metaclasses as DELETE_METACLASSES minus the two diagram kinds.
		/// </summary>
		private static readonly string[] SELECT_ELEMENTS_SUBJECTS = 
		{ 
			"EcoClass", "EcoPackage", "EcoAttribute" , "EcoOperation", "EcoAssociation Link", "EcoGeneralization Link"
		};

		/// <summary>
		/// The only list that names EcoAssociationEnd; it includes Class Diagram but not Package
		/// Diagram.
		/// </summary>
		private static readonly string[] RENAME_SUBJECTS = 
		{ 
			"EcoClass", "EcoPackage", "EcoAttribute" , "EcoAssociationEnd" , 
			"EcoAssociation Link", "EcoOperation", "Class Diagram"
		};

		#region Methods

		/// <summary>
		/// Each property read below builds a new initializer and action, so a second call gives the
		/// provider a second, separate instance of every action.
		/// </summary>
		public static void RegisterActions(ActionExtensionProvider provider)
		{

			 
			// Menu, context-menu and text-editor creation actions for packages, classes,
			// attributes, operations and constructors.
			provider.AddAction(CreatePackageAction);
			provider.AddAction(CreateClassAction);
			provider.AddAction(CreateAttributeAction);
			provider.AddAction(CreateOperationAction);
			provider.AddAction(CreateConstructorAction);

			// Source navigation action and the new class diagram action.
			provider.AddAction(OpenSource);
			provider.AddAction(NewClassDiagram);

			// Insert-key actions that add a member next to a selected attribute or operation.
			provider.AddAction(AddAttribute);
			provider.AddAction(AddOperation);

			// Diagram-window toolbox entries, two that create nodes and two that create links.
			provider.AddAction(CreatePackageToolbox);
			provider.AddAction(CreateClassToolbox);
			provider.AddAction(CreateGeneralizationLink);
			provider.AddAction(CreateAssociationLink);
            
		}

		/// <summary>
		/// Binds generic action ids to the metaclasses they accept; the third constructor argument
		/// is null in every array-based entry.
		/// </summary>
		public static void RegisterActionInfos(ActionExtensionProvider provider)
		{

			provider.AddActionInfo(new ActionInfo("$delete", DELETE_METACLASSES, null));
			provider.AddActionInfo(new ActionInfo("$add_newitem", ADD_NEWITEM_METACLASSES, null));
			provider.AddActionInfo(new ActionInfo("$delete_from_view", DELETE_FROM_DIAGRAM_METACLASSES, null));
			provider.AddActionInfo(new ActionInfo("$add_as_shortcut", ADD_AS_SHORTCUT_METACLASSES, null));

			provider.AddActionInfo(new ActionInfo("$open_diagram", OPEN_DIAGRAM_SUBJECTS, null));
			provider.AddActionInfo(new ActionInfo("$show_elements_on_diagram", SELECT_ELEMENTS_SUBJECTS, null));
			provider.AddActionInfo(new ActionInfo("$rename_element", RENAME_SUBJECTS, null));

			// The two-argument form takes a single metaclass, so actions that apply to both
			// diagram kinds are registered once per kind.
			provider.AddActionInfo(new ActionInfo("$update_diagram", "Class Diagram"));
			provider.AddActionInfo(new ActionInfo("$update_diagram", "Package Diagram"));

			// This list is the shared DELETE_METACLASSES array.
			provider.AddActionInfo(new ActionInfo("$select_element_in_model_view", SELECT_IN_MODEL_VIEW_METACLASSES, null));

			provider.AddActionInfo(new ActionInfo("$select_all" , "Class Diagram"));
			provider.AddActionInfo(new ActionInfo("$select_all" , "Package Diagram"));
		}

		/// <summary>
		/// Adds the single group $diagram.class.object_class_related, passing the value 11 as
		/// given.
		/// </summary>
		public static void RegisterActionGroup(ActionExtensionProvider provider)
		{
            provider.AddActionGroup(new ActionGroup("$diagram.class.object_class_related", 11));
		}

		#endregion

		#region Actions

		
		/// <summary>
		/// Creates an EcoPackage. Its subjects include Project, which CreateClassAction does not
		/// accept, so a package can be created with a project selected.
		/// </summary>
		private static IAction CreatePackageAction 
		{
			get
			{
				IAction objAction = null;
				AbstractAction.ActionInitializer objInitializer = new AbstractAction.ActionInitializer();
				objInitializer.Id = "$create_package";
				objInitializer.Kind = ActionKind.CLICK;
				objInitializer.UIDescriptor[ActionUIResource.TOOLBAR_ICON16] = "tb_package16";
				objInitializer.UIDescriptor[ActionUIResource.OBJECTTREE_AND_PROPERTIES_ICON16] = "tb_package16";
				objInitializer.UIDescriptor[ActionUIResource.MENU_TEXT] = "text_create_package";
				objInitializer.UIDescriptor[ActionUIResource.ON_DIAGRAM_ICON] = "package32";
				objInitializer.UIDescriptor[ActionUIResource.ON_DIAGRAM_TEXT] = "label_create_package";
				objInitializer.UseAreas.Add(ActionUseArea.MAIN_MENU);
				objInitializer.UseAreas.Add(ActionUseArea.CONTEXT_MENU);
				objInitializer.UseAreas.Add(ActionUseArea.TEXT_EDITOR);
				objInitializer.ShortcutCode = 131141;
				objInitializer.MenuPriority = 110;
				objInitializer.Diagrams.Add("Class Diagram");
				objInitializer.Diagrams.Add("Package Diagram");
				objInitializer.Subjects.Add("Project");
				objInitializer.Subjects.Add("EcoPackage");
				objInitializer.Subjects.Add("Class Diagram");
				objInitializer.Subjects.Add("Package Diagram");

				// Menu group $diagram.basic.create_new and toolbar group $create. The package,
				// class, attribute, operation, toolbox and link creation actions here all use the
				// same pair.
				objAction = new BaseCreateCodeElementAction(objInitializer, CLASS_DIAGRAM_ASSEMBLY, "$diagram.basic.create_new", "$create", "EcoPackage");
				return objAction;
			}
		}
		/// <summary>
		/// Same shape as CreatePackageAction but for EcoClass, with Project left out of the
		/// subjects.
		/// </summary>
		private static IAction CreateClassAction 
		{
			get
			{
				IAction objAction = null;
				AbstractAction.ActionInitializer objInitializer = new AbstractAction.ActionInitializer();
				objInitializer.Id = "$create_class";
				objInitializer.Kind = ActionKind.CLICK;
				objInitializer.UIDescriptor[ActionUIResource.TOOLBAR_ICON16] = "tb_class16";
				objInitializer.UIDescriptor[ActionUIResource.OBJECTTREE_AND_PROPERTIES_ICON16] = "tb_class16";
				objInitializer.UIDescriptor[ActionUIResource.MENU_TEXT] = "text_create_class";
				objInitializer.UIDescriptor[ActionUIResource.ON_DIAGRAM_ICON] = "class32";
				objInitializer.UIDescriptor[ActionUIResource.ON_DIAGRAM_TEXT] = "label_create_class";
				objInitializer.UseAreas.Add(ActionUseArea.MAIN_MENU);
				objInitializer.UseAreas.Add(ActionUseArea.CONTEXT_MENU);
				objInitializer.UseAreas.Add(ActionUseArea.TEXT_EDITOR);
				objInitializer.ShortcutCode = 131148;
				objInitializer.MenuPriority = 115;
				objInitializer.Diagrams.Add("Class Diagram");
				objInitializer.Diagrams.Add("Package Diagram");
				objInitializer.Subjects.Add("EcoPackage");
				objInitializer.Subjects.Add("Class Diagram");
				objInitializer.Subjects.Add("Package Diagram");
				
				objAction = new BaseCreateCodeElementAction(objInitializer, CLASS_DIAGRAM_ASSEMBLY, "$diagram.basic.create_new", "$create", "EcoClass");

				return objAction;
			}
		}

		/// <summary>
		/// Creates an EcoOperation. Its only subject is EcoClass, and unlike the package and class
		/// actions it lists no diagrams.
		/// </summary>
		private static IAction CreateOperationAction 
		{
			get
			{
				IAction objAction = null;
				AbstractAction.ActionInitializer objInitializer = new AbstractAction.ActionInitializer();
				objInitializer.Id = "$create_operation";
				objInitializer.Kind = ActionKind.CLICK;
				objInitializer.UIDescriptor[ActionUIResource.MENU_TEXT] = "text_create_operation";
				objInitializer.UIDescriptor[ActionUIResource.TOOLBAR_ICON16] = "tb_operation16";
				objInitializer.UIDescriptor[ActionUIResource.OBJECTTREE_AND_PROPERTIES_ICON16] = "tb_operation16";
				objInitializer.UIDescriptor[ActionUIResource.ON_DIAGRAM_ICON] = "operation32";
				objInitializer.UIDescriptor[ActionUIResource.ON_DIAGRAM_TEXT] = "label_create_operation";
				objInitializer.UseAreas.Add(ActionUseArea.MAIN_MENU);
				objInitializer.UseAreas.Add(ActionUseArea.CONTEXT_MENU);
				objInitializer.UseAreas.Add(ActionUseArea.TEXT_EDITOR);
				objInitializer.ShortcutCode = 131149;
				objInitializer.MenuPriority = 125;
				objInitializer.Subjects.Add("EcoClass");
				
				objAction = new BaseCreateCodeElementAction(objInitializer, CLASS_DIAGRAM_ASSEMBLY, "$diagram.basic.create_new", "$create", "EcoOperation");
				
				return objAction;
			}
		}

		/// <summary>
		/// Constructor creation has no shortcut, toolbar icon or on-diagram resources, and it
		/// reuses the operation's tree icon.
		/// </summary>
		private static IAction CreateConstructorAction 
		{
			get
			{
				IAction objAction = null;
				AbstractAction.ActionInitializer objInitializer = new AbstractAction.ActionInitializer();
				objInitializer.Id = "$create_constructor";
				objInitializer.Kind = ActionKind.CLICK;
				objInitializer.UIDescriptor[ActionUIResource.MENU_TEXT] = "text_create_constructor";
                objInitializer.UIDescriptor[ActionUIResource.OBJECTTREE_AND_PROPERTIES_ICON16] = "tb_operation16";
				objInitializer.UseAreas.Add(ActionUseArea.MAIN_MENU);
				objInitializer.UseAreas.Add(ActionUseArea.CONTEXT_MENU);
				objInitializer.UseAreas.Add(ActionUseArea.TEXT_EDITOR);
				objInitializer.MenuPriority = 126;
				objInitializer.Subjects.Add("EcoClass");
				
				// AddEcoConstructorAction takes only a menu group, with no toolbar group or
				// metaclass argument.
				objAction = new AddEcoConstructorAction(objInitializer, CLASS_DIAGRAM_ASSEMBLY, "$diagram.basic.create_new");
				
				return objAction;
			}
		}

		/// <summary>
		/// Attribute counterpart of CreateOperationAction. Its MenuPriority of 124 sits beside
		/// operations at 125 and the constructor at 126.
		/// </summary>
		private static IAction CreateAttributeAction 
		{
			get
			{
				IAction objAction = null;
				AbstractAction.ActionInitializer objInitializer = new AbstractAction.ActionInitializer();
				objInitializer.Id = "$create_attribute";
				objInitializer.Kind = ActionKind.CLICK;
				objInitializer.UIDescriptor[ActionUIResource.MENU_TEXT] = "text_create_attribute";
				objInitializer.UIDescriptor[ActionUIResource.TOOLBAR_ICON16] = "tb_attribute16";
				objInitializer.UIDescriptor[ActionUIResource.OBJECTTREE_AND_PROPERTIES_ICON16] = "tb_attribute16";
				objInitializer.UIDescriptor[ActionUIResource.ON_DIAGRAM_ICON] = "attribute32";
				objInitializer.UIDescriptor[ActionUIResource.ON_DIAGRAM_TEXT] = "label_create_attribute";
				objInitializer.ShortcutCode = 131159;
				objInitializer.UseAreas.Add(ActionUseArea.MAIN_MENU);
				objInitializer.UseAreas.Add(ActionUseArea.CONTEXT_MENU);
				objInitializer.UseAreas.Add(ActionUseArea.TEXT_EDITOR);
				objInitializer.MenuPriority = 124;
				objInitializer.Subjects.Add("EcoClass");
				
				objAction = new BaseCreateCodeElementAction(objInitializer, CLASS_DIAGRAM_ASSEMBLY, "$diagram.basic.create_new", "$create", "EcoAttribute");
				
				return objAction;
			}
		}

		/// <summary>
		/// Toolbox entry for classes, available only in the diagram window. It is built on the
		/// plain BaseCreateNodeAction rather than BaseCreateCodeElementAction.
		/// </summary>
		private static IAction CreateClassToolbox 
		{
			get 
			{
				IAction objAction = null;
				AbstractAction.ActionInitializer objInitializer = new AbstractAction.ActionInitializer();
				objInitializer.Id = "$diagram.class.tbx.create_class";
				objInitializer.Kind = ActionKind.CLICK;
				objInitializer.UIDescriptor[ActionUIResource.TOOLBAR_TEXT] = "tb_text_create_class"; 
				objInitializer.UIDescriptor[ActionUIResource.TOOLBAR_ICON16] = "tb_class16";
				objInitializer.UseAreas.Add(ActionUseArea.DIAGRAM_WINDOW);
				objInitializer.ToolbarPriority = 15;
				objInitializer.Diagrams.Add("Class Diagram");
				objInitializer.Diagrams.Add("Package Diagram");
				
				objAction = new BaseCreateNodeAction(objInitializer, CLASS_DIAGRAM_ASSEMBLY, "$diagram.basic.create_new", "$create", "EcoClass");

				return objAction;
			}
		}

		/// <summary>
		/// Package toolbox entry. ToolbarPriority 10, against 15 for classes and 35 and 40 for the
		/// two links.
		/// </summary>
		private static IAction CreatePackageToolbox 
		{
			get 
			{ 
				IAction objAction = null;
				AbstractAction.ActionInitializer objInitializer = new AbstractAction.ActionInitializer();
				objInitializer.Id = "$diagram.class.tbx.create_package";
				objInitializer.Kind = ActionKind.CLICK;
				objInitializer.UIDescriptor[ActionUIResource.TOOLBAR_TEXT] = "tb_text_create_package";
				objInitializer.UIDescriptor[ActionUIResource.TOOLBAR_ICON16] = "tb_package16";
				objInitializer.UseAreas.Add(ActionUseArea.DIAGRAM_WINDOW);
				objInitializer.ToolbarPriority = 10;
				objInitializer.Diagrams.Add("Class Diagram");
				objInitializer.Diagrams.Add("Package Diagram");
				
				objAction = new BaseCreateNodeAction(objInitializer, CLASS_DIAGRAM_ASSEMBLY, "$diagram.basic.create_new", "$create", "EcoPackage");

				return objAction;
			}
		}

		private static IAction CreateGeneralizationLink 
		{
			get 
			{ 
				IAction objAction = null;
				AbstractAction.ActionInitializer objInitializer = new AbstractAction.ActionInitializer();
				objInitializer.Id = "diagram.class.tbx.create_generalization_link";
				// GRIP kind, unlike the CLICK kind of the node tools.
				objInitializer.Kind = ActionKind.GRIP;
				objInitializer.UIDescriptor[ActionUIResource.TOOLBAR_TEXT] = "tb_text_create_generalization_link";
				objInitializer.UIDescriptor[ActionUIResource.TOOLBAR_ICON16] = "tb_generalization_link16";
				objInitializer.UseAreas.Add(ActionUseArea.DIAGRAM_WINDOW);
				objInitializer.ToolbarPriority = 35;
				objInitializer.Diagrams.Add("Class Diagram");
				objInitializer.Diagrams.Add("Package Diagram");
				
				// Built with DIAGRAM_ASSEMBLY rather than CLASS_DIAGRAM_ASSEMBLY; creates the
				// EcoGeneralization Link metaclass.
				objAction = new BaseCreateLinkAction(objInitializer, DIAGRAM_ASSEMBLY, "$diagram.basic.create_new", "$create", "EcoGeneralization Link");

				return objAction;
			}
		}
		/// <summary>
		/// Same as CreateGeneralizationLink except for the EcoAssociation Link metaclass, its
		/// resource keys and priority 40.
		/// </summary>
		private static IAction CreateAssociationLink 
		{
			get 
			{ 
				IAction objAction = null;
				AbstractAction.ActionInitializer objInitializer = new AbstractAction.ActionInitializer();
				objInitializer.Id = "diagram.class.tbx.create_association_link";
				objInitializer.Kind = ActionKind.GRIP;
				objInitializer.UIDescriptor[ActionUIResource.TOOLBAR_TEXT] = "tb_text_create_association_link";
				objInitializer.UIDescriptor[ActionUIResource.TOOLBAR_ICON16] = "tb_association_link16";
				objInitializer.UseAreas.Add(ActionUseArea.DIAGRAM_WINDOW);
				objInitializer.ToolbarPriority = 40;
				objInitializer.Diagrams.Add("Class Diagram");
				objInitializer.Diagrams.Add("Package Diagram");
				
				objAction = new BaseCreateLinkAction(objInitializer, DIAGRAM_ASSEMBLY, "$diagram.basic.create_new", "$create", "EcoAssociation Link");

				return objAction;
			}
		}

		/// <summary>
		/// Adds another operation beside the selected one. The subject is an EcoOperation, and
		/// CreateMemberAction creates the new node under that subject's parent.
		/// </summary>
		private static IAction AddOperation 
		{
			get 
			{
				IAction objAction = null;
				AbstractAction.ActionInitializer objInitializer = new AbstractAction.ActionInitializer();
				objInitializer.Id = "$diagram.class.add_operation";
				objInitializer.Kind = ActionKind.CLICK;
				objInitializer.UIDescriptor[ActionUIResource.MENU_TEXT] = "text_add_operation";
				objInitializer.UIDescriptor[ActionUIResource.OBJECTTREE_AND_PROPERTIES_ICON16] = "tb_operation16";
				objInitializer.UseAreas.Add(ActionUseArea.MAIN_MENU);
				objInitializer.UseAreas.Add(ActionUseArea.CONTEXT_MENU);
				// Shares shortcut 45 with AddAttribute; the two differ in subject, EcoOperation
				// here and EcoAttribute there.
				objInitializer.ShortcutCode = 45; //INSERT
				objInitializer.MenuPriority = 10;
				objInitializer.Subjects.Add("EcoOperation");

				// Menu group $diagram.basic.insert with a null toolbar group.
				objAction = new CreateMemberAction(objInitializer, ClassDiagramActions.CLASS_DIAGRAM_ASSEMBLY, "$diagram.basic.insert", null, "EcoOperation");
				return objAction;
			}
		}

		/// <summary>
		/// Attribute counterpart of AddOperation, with subject EcoAttribute and menu priority 15.
		/// </summary>
		private static IAction AddAttribute 
		{
			get 
			{
				IAction objAction = null;
				AbstractAction.ActionInitializer objInitializer = new AbstractAction.ActionInitializer();
				objInitializer.Id = "$diagram.class.add_attribute";
				objInitializer.Kind = ActionKind.CLICK;
				objInitializer.UIDescriptor[ActionUIResource.MENU_TEXT] = "text_add_attribute";
				objInitializer.UIDescriptor[ActionUIResource.OBJECTTREE_AND_PROPERTIES_ICON16] = "tb_attribute16";
				objInitializer.ShortcutCode = 45; //insert
				objInitializer.UseAreas.Add(ActionUseArea.MAIN_MENU);
				objInitializer.UseAreas.Add(ActionUseArea.CONTEXT_MENU);
				objInitializer.MenuPriority = 15;
				objInitializer.Subjects.Add("EcoAttribute");
				
				objAction = new CreateMemberAction(objInitializer, ClassDiagramActions.CLASS_DIAGRAM_ASSEMBLY, "$diagram.basic.insert", null, "EcoAttribute");
				return objAction;
			}
		}

		/// <summary>
		/// OPEN-kind action for classes, attributes and operations.
		/// </summary>
		private static IAction OpenSource 
		{
			get 
			{
				IAction objAction = null;
				AbstractAction.ActionInitializer objInitializer = new AbstractAction.ActionInitializer();
				objInitializer.Id = "EcoOpenSource";
				objInitializer.Kind = ActionKind.OPEN;
				objInitializer.UIDescriptor[ActionUIResource.MENU_TEXT] = "text_open_source";
				objInitializer.UseAreas.Add(ActionUseArea.MAIN_MENU);
				objInitializer.UseAreas.Add(ActionUseArea.CONTEXT_MENU);
				objInitializer.MenuPriority = 5;
				objInitializer.Subjects.Add("EcoClass");
				objInitializer.Subjects.Add("EcoAttribute");
				objInitializer.Subjects.Add("EcoOperation");


				// Menu group $source_navigation and no toolbar group; no metaclass is passed.
				objAction = new OpenSourceAction(objInitializer, CLASS_DIAGRAM_ASSEMBLY, "$source_navigation", null);
				return objAction;
			}
		}

		/// <summary>
		/// Creates a Class Diagram under a selected EcoPackage or Project; it is the only action in
		/// this class that uses the object tree area.
		/// </summary>
		private static IAction NewClassDiagram 
		{
			get 
			{
				IAction objAction = null;
				AbstractAction.ActionInitializer objInitializer =  new AbstractAction.ActionInitializer(); 
				objInitializer.Id = "CreateClassDiagramEco";
				objInitializer.Kind = ActionKind.CLICK;
				objInitializer.UIDescriptor[ActionUIResource.MENU_TEXT] = "text_add_class_diagram";
				objInitializer.UIDescriptor[ActionUIResource.TOOLBAR_ICON16] = "class_diagram16";
				objInitializer.UIDescriptor[ActionUIResource.OBJECTTREE_AND_PROPERTIES_ICON16] = "class_diagram16";
				objInitializer.UIDescriptor[ActionUIResource.ON_DIAGRAM_ICON] = "class_diagram32";
				objInitializer.UIDescriptor[ActionUIResource.ON_DIAGRAM_TEXT] = "label_create_class_diagram";
				objInitializer.UseAreas.Add(ActionUseArea.OBJECT_TREE);
				objInitializer.UseAreas.Add(ActionUseArea.MAIN_MENU);
				objInitializer.UseAreas.Add(ActionUseArea.CONTEXT_MENU);
				objInitializer.MenuPriority = 50;
				objInitializer.Subjects.Add("EcoPackage");
				objInitializer.Subjects.Add("Project");

				// BaseCreateDiagramAction receives the diagram type name in place of a metaclass,
				// with menu group $diagram.basic.create_diagram.
				objAction = new BaseCreateDiagramAction(objInitializer, CLASS_DIAGRAM_ASSEMBLY, "$diagram.basic.create_diagram", "Class Diagram");
				return objAction;
			}
		}
		
		#endregion
	}
}
