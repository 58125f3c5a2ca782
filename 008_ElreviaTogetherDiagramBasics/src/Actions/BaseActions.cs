/*
 * Fills an ActionExtensionProvider through three static methods: one for actions, one for
 * per-metaclass action infos and one for menu action groups. Each factory builds a new
 * AbstractAction.ActionInitializer and sets its id, often a kind, UI resource keys, use areas,
 * priorities and sometimes a keyboard shortcut. It then wraps the initializer in a concrete action
 * class, together with this assembly and one or two group ids. Most of those group ids match
 * groups declared in RegisterActionGroups, such as zoom and layout, which name the view group. The
 * metaclass arrays at the bottom decide which element kinds each info covers, and several fields
 * point at the same array instance.
 */
namespace Elrevia.Together.DiagramBasics.Actions
{
    using System;
    using System.Reflection;
    using Elrevia.Together.OpenAPI3.Actions;
    using Elrevia.Together.OpenAPI3.Actions.Utils;
    using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

    internal abstract class BaseActions
    {
        /// <summary>
        /// Adds one action from each listed factory, in this order. Each factory builds a fresh
        /// initializer and action on every call, so a second call to this method yields new action
        /// objects rather than reusing earlier ones.
        /// </summary>
        public static void RegisterActions(ActionExtensionProvider provider)
        {
            provider.AddAction(CreateNoteAction());
            provider.AddAction(CreateNoteLink());
            provider.AddAction(FullLayoutAction());
            provider.AddAction(OptimizeAllSizeAction());
            provider.AddAction(OptimizeSelectedSizeAction());
            provider.AddAction(ZoomInAction());
            provider.AddAction(ZoomOutAction());
            provider.AddAction(SetToActualSizeAction());
            provider.AddAction(FitInWindowAction());
            provider.AddAction(UpdateDiagramAction());
            provider.AddAction(DeleteFromViewAction());
            provider.AddAction(PasteShortcutAction());
            provider.AddAction(SelectInModelViewAction());
            provider.AddAction(SelectAllAction());
            provider.AddAction(AddNewDiagramAction());
        }

        /// <summary>
        /// Binds action ids to the element metaclasses they cover, using the shared arrays below.
        /// The last two calls use shorter overloads: one takes a single metaclass string and one
        /// takes an array with no null argument.
        /// </summary>
        public static void RegisterActionInfos(ActionExtensionProvider provider)
        {
            provider.AddActionInfo(new ActionInfo("$cut", m_CutAvailableMetaclasses, null));
            provider.AddActionInfo(new ActionInfo("$copy", m_CopyAvailableMetaclasses, null));
            provider.AddActionInfo(new ActionInfo("$copy", m_CopyAvailableMetaclasses, null));
            provider.AddActionInfo(new ActionInfo("$delete", m_DeleteAvailableMetaclasses, null));
            provider.AddActionInfo(new ActionInfo("$delete_from_view", m_DeleteFromViewAvailableMetaclasses, null));
            provider.AddActionInfo(new ActionInfo("$add_as_shortcut", m_AddAsShortcutAvailableMetaclasses, null));
            provider.AddActionInfo(new ActionInfo("$show_elements_on_diagram", m_ShowElementsOnDiagramAvailableMetaclasses, null));
            provider.AddActionInfo(new ActionInfo("$select_element_in_model_view", m_SelectInModelViewAvailableMetaclasses, null));
            // Of the entries here, only Note is given the rename action, and it is given as a
            // single string rather than an array.
            provider.AddActionInfo(new ActionInfo("$rename_element", "Note"));
            provider.AddActionInfo(new ActionInfo("$optimize_selected_size", m_OptimizeSelectedMetaclasses));
        }

        /// <summary>
        /// Declares the groups that the factories name as their menu groups. Each group has an id
        /// and an integer. The last string argument of several groups names another group from this
        /// method: zoom, layout and update all name $diagram.basic.view, while create_new and
        /// create_diagram name $diagram.basic.add.
        /// </summary>
        public static void RegisterActionGroups(ActionExtensionProvider provider)
        {
            provider.AddActionGroup(new ActionGroup("$diagram.basic.insert", 3));
            // This overload also takes true, a text resource key and the executing assembly, as do
            // the zoom and layout groups below.
            provider.AddActionGroup(new ActionGroup("$diagram.basic.add", 6, true, "menu_text_create_new", Assembly.GetExecutingAssembly()));
            provider.AddActionGroup(new ActionGroup("$diagram.basic.create_new", 1, "$diagram.basic.add"));
            provider.AddActionGroup(new ActionGroup("$diagram.basic.create_diagram", 2, "$diagram.basic.add"));
            provider.AddActionGroup(new ActionGroup("$diagram.basic.view", 33));
            provider.AddActionGroup(new ActionGroup("$diagram.basic.zoom", 30, true, "menu_text_zoom", Assembly.GetExecutingAssembly(), "$diagram.basic.view"));
            provider.AddActionGroup(new ActionGroup("$diagram.basic.layout", 20, true, "menu_text_layout", Assembly.GetExecutingAssembly(), "$diagram.basic.view"));
            provider.AddActionGroup(new ActionGroup("$diagram.basic.update", 35, "$diagram.basic.view"));
            provider.AddActionGroup(new ActionGroup("$diagram.basic.note", 100));
        }

        /// <summary>
        /// Creates Note nodes. It is offered in the diagram toolbar, diagram menu, palette and
        /// tray, so it sets menu and toolbar text, 16 and 24 pixel icons, a tooltip and a
        /// creation-tool label.
        /// </summary>
        private static IAction CreateNoteAction()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            initializer.Id = "$create_note";
            initializer.Kind = ActionKind.CREATE_SUBJECT;
            initializer.UIDescriptor[ActionUIResource.TEXT] = "menu_text_create_note";
            initializer.UIDescriptor[ActionUIResource.ICON_16X16] = "tb_note16";
            initializer.UIDescriptor[ActionUIResource.TEXT_TOOL_BAR] = "tb_text_create_note";
            initializer.UIDescriptor[ActionUIResource.TOOLTIP_TOOL_BAR] = "tb_note16";
            initializer.UIDescriptor[ActionUIResource.ICON_24X24] = "note32";
            initializer.UIDescriptor[ActionUIResource.CREATION_TOOL] = "label_create_note";
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_TOOL_BAR);
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_MENU);
            initializer.UseAreas.Add(ActionUseArea.PALETTE);
            initializer.UseAreas.Add(ActionUseArea.TRAY_GUI);
            initializer.ToolbarPriority = 10;
            initializer.MenuPriority = 1010;
            // The last argument is the metaclass of the node to create, and it matches the "Note"
            // entries in the metaclass arrays below. The two group ids are create_new and note.
            action = new BaseCreateNodeAction(initializer, m_Assembly, "$diagram.basic.create_new", "$diagram.basic.note", "Note");
            return action;
        }

        /// <summary>
        /// Used only in the diagram toolbar, so only toolbar text and tooltip keys are set. It
        /// passes null where node actions pass a menu group, with no DIAGRAM_MENU area to go with
        /// it.
        /// </summary>
        private static IAction CreateNoteLink()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            initializer.Id = "$create_note_link";
            initializer.Kind = ActionKind.CREATE_RELATION;
            initializer.UIDescriptor[ActionUIResource.TEXT_TOOL_BAR] = "tb_text_create_note_link";
            initializer.UIDescriptor[ActionUIResource.TOOLTIP_TOOL_BAR] = "tb_note_link16";
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_TOOL_BAR);
            // Toolbar priority 15, against 10 for the note creation action.
            initializer.ToolbarPriority = 15;
            action = new BaseCreateLinkAction(initializer, m_Assembly, null, "$diagram.basic.note", "Note Link");
            return action;
        }

        private static IAction CreateObjectAction()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            initializer.Id = "$create_object";
            initializer.Kind = ActionKind.CREATE_SUBJECT;
            initializer.UIDescriptor[ActionUIResource.TEXT] = "menu_text_create_object";
            initializer.UIDescriptor[ActionUIResource.ICON_16X16] = "tb_object16";
            initializer.UIDescriptor[ActionUIResource.TOOLTIP_TOOL_BAR] = "tb_object16";
            initializer.UIDescriptor[ActionUIResource.ICON_24X24] = "object32";
            initializer.UIDescriptor[ActionUIResource.CREATION_TOOL] = "label_create_object";
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_MENU);
            initializer.UseAreas.Add(ActionUseArea.PALETTE);
            initializer.UseAreas.Add(ActionUseArea.TRAY_GUI);
            initializer.MenuPriority = 960;
            action = new BaseCreateNodeAction(initializer, m_Assembly, "$diagram.basic.create_new", "$create", "Object");
            return action;
        }

        /// <summary>
        /// Both this factory and OptimizeAllSizeAction file into $diagram.basic.layout, with menu
        /// priorities 10 and 20.
        /// </summary>
        private static IAction FullLayoutAction()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            initializer.Id = "$do_full_layout";
            initializer.Kind = ActionKind.MODIFY_MODEL_EXISTING_ELEMENTS;
            initializer.UIDescriptor[ActionUIResource.TEXT] = "menu_text_do_full_layout";
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_MENU);
            initializer.MenuPriority = 10;
            action = new FullLayoutAction(initializer, m_Assembly, "$diagram.basic.layout", null);
            return action;
        }

        private static IAction OptimizeAllSizeAction()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            initializer.Id = "$optimize_all_size";
            initializer.Kind = ActionKind.MODIFY_MODEL_EXISTING_ELEMENTS;
            initializer.UIDescriptor[ActionUIResource.TEXT] = "menu_text_optimize_all_size";
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_MENU);
            initializer.MenuPriority = 20;
            action = new OptimizeAllSizeAction(initializer, m_Assembly, "$diagram.basic.layout", null);
            return action;
        }

        /// <summary>
        /// It uses the same kind and menu priority as optimize-all-size but is filed under $default
        /// instead of the layout group. The metaclasses it applies to come from
        /// m_OptimizeSelectedMetaclasses via RegisterActionInfos.
        /// </summary>
        private static IAction OptimizeSelectedSizeAction()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            initializer.Id = "$optimize_selected_size";
            initializer.Kind = ActionKind.MODIFY_MODEL_EXISTING_ELEMENTS;
            initializer.UIDescriptor[ActionUIResource.TEXT] = "menu_text_optimize_selected_size";
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_MENU);
            initializer.MenuPriority = 20;
            action = new OptimizeSelectedSizeAction(initializer, m_Assembly, "$default", null);
            return action;
        }

        /// <summary>
        /// The four zoom factories share $diagram.basic.zoom with menu priorities 10, 20, 30 and
        /// 40. Each is bound to one numeric-keypad key.
        /// </summary>
        private static IAction ZoomInAction()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            initializer.Id = "$zoom_in";
            initializer.Kind = ActionKind.MODIFY_MODEL_EXISTING_ELEMENTS;
            initializer.UIDescriptor[ActionUIResource.TEXT] = "menu_text_zoom_in";
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_MENU);
            initializer.MenuPriority = 10;
            // Keys.Add is the keypad plus key. The enum value is stored as an int shortcut code.
            initializer.ShortcutCode = (int)System.Windows.Forms.Keys.Add;
            action = new ZoomInAction(initializer, m_Assembly, "$diagram.basic.zoom", null);
            return action;
        }

        private static IAction ZoomOutAction()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            initializer.Id = "$zoom_out";
            initializer.Kind = ActionKind.MODIFY_MODEL_EXISTING_ELEMENTS;
            initializer.UIDescriptor[ActionUIResource.TEXT] = "menu_text_zoom_out";
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_MENU);
            initializer.MenuPriority = 20;
            // Keys.Subtract is the keypad minus key.
            initializer.ShortcutCode = (int)System.Windows.Forms.Keys.Subtract;
            action = new ZoomOutAction(initializer, m_Assembly, "$diagram.basic.zoom", null);
            return action;
        }

        private static IAction SetToActualSizeAction()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            initializer.Id = "$to_actual_size";
            initializer.Kind = ActionKind.MODIFY_MODEL_EXISTING_ELEMENTS;
            initializer.UIDescriptor[ActionUIResource.TEXT] = "menu_text_to_actual_size";
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_MENU);
            initializer.MenuPriority = 30;
            // Keys.Divide, the keypad slash, sets the zoom back to actual size.
            initializer.ShortcutCode = (int)System.Windows.Forms.Keys.Divide;
            action = new SetActualSizeAction(initializer, m_Assembly, "$diagram.basic.zoom", null);
            return action;
        }

        private static IAction FitInWindowAction()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            initializer.Id = "$fit_in_window";
            initializer.Kind = ActionKind.MODIFY_MODEL_EXISTING_ELEMENTS;
            initializer.UIDescriptor[ActionUIResource.TEXT] = "menu_text_fit_in_window";
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_MENU);
            initializer.MenuPriority = 40;
            // Keys.Multiply, the keypad asterisk, fits the diagram to the window.
            initializer.ShortcutCode = (int)System.Windows.Forms.Keys.Multiply;
            action = new FitInWindowAction(initializer, m_Assembly, "$diagram.basic.zoom", null);
            return action;
        }

        /// <summary>
        /// No Kind is set here, nor in the two select factories, so the initializer's default kind
        /// applies to these three.
        /// </summary>
        private static IAction UpdateDiagramAction()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            initializer.Id = "$update_diagram";
            initializer.UIDescriptor[ActionUIResource.TEXT] = "menu_text_update_diagram";
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_MENU);
            initializer.MenuPriority = 10;
            action = new UpdateDiagramAction(initializer, m_Assembly, "$diagram.basic.update", null);
            return action;
        }

        private static IAction DeleteFromViewAction()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            // The metaclasses it is offered for come from m_DeleteFromViewAvailableMetaclasses,
            // which is the same array as the copy list.
            initializer.Id = "$delete_from_view";
            initializer.Kind = ActionKind.MODIFY_MODEL_EXISTING_ELEMENTS;
            initializer.UIDescriptor[ActionUIResource.TEXT] = "menu_text_delete_from_view";
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_MENU);
            initializer.UseAreas.Add(ActionUseArea.PALETTE);
            initializer.MenuPriority = 50;
            // Passes $edit for both trailing group arguments.
            action = new DeleteFromViewAction(initializer, m_Assembly, "$edit", "$edit");
            return action;
        }

        private static IAction PasteShortcutAction()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            initializer.Id = "$paste_shortcut";
            initializer.Kind = ActionKind.MODIFY_MODEL_EXISTING_ELEMENTS;
            initializer.UIDescriptor[ActionUIResource.TEXT] = "menu_text_paste_shortcut";
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_MENU);
            initializer.UseAreas.Add(ActionUseArea.PALETTE);
            initializer.MenuPriority = 35;
            // This constructor takes a single group id, $edit, as does SelectAllAction.
            action = new PasteShortcutAction(initializer, m_Assembly, "$edit");
            return action;
        }

        private static IAction SelectInModelViewAction()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            initializer.Id = "$select_element_in_model_view";
            initializer.UIDescriptor[ActionUIResource.TEXT] = "menu_text_select_in_model_view";
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_MENU);
            initializer.MenuPriority = 10;
            action = new SelectInModelViewAction(initializer, m_Assembly, "$select");
            return action;
        }

        private static IAction SelectAllAction()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            initializer.Id = "$select_all";
            initializer.UIDescriptor[ActionUIResource.TEXT] = "menu_text_select_all";
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_MENU);
            initializer.MenuPriority = 50;
            // Ctrl+A. The modifier flag and the key code are ORed into one int, which is the same
            // bit layout as a combined Keys value.
            initializer.ShortcutCode = (int)System.Windows.Forms.Keys.Control | (int)System.Windows.Forms.Keys.A;
            action = new SelectAllAction(initializer, m_Assembly, "$edit");
            return action;
        }

        private static IAction AddNewDiagramAction()
        {
            IAction action = null;
            AbstractAction.ActionInitializer initializer = new AbstractAction.ActionInitializer();
            initializer.Id = "$add_new_diagram";
            initializer.Kind = ActionKind.CREATE_SUBJECT;
            initializer.UIDescriptor[ActionUIResource.TEXT] = "menu_text_add_new_diagram";
            initializer.UIDescriptor[ActionUIResource.ICON_16X16] = "tp_project16";
            initializer.UseAreas.Add(ActionUseArea.PALETTE);
            initializer.UseAreas.Add(ActionUseArea.DIAGRAM_MENU);
            initializer.MenuPriority = 10;
            // Ctrl+Shift+D, built by ORing two modifier flags with the key code.
            initializer.ShortcutCode = (int) System.Windows.Forms.Keys.Control | (int) System.Windows.Forms.Keys.Shift | (int) System.Windows.Forms.Keys.D;
            // This is the only factory here that fills Subjects, listing Project and Package.
            initializer.Subjects.Add("Project");
            initializer.Subjects.Add("Package");
            action = new AddNewDiagramAction(initializer, m_Assembly, "$diagram.basic.create_other_diagram", null);
            return action;
        }

        /// <summary>
        /// Evaluated once, when the class is first initialized, and passed to every action
        /// constructor in this class.
        /// </summary>
        private static Assembly m_Assembly = Assembly.GetExecutingAssembly();
        /// <summary>
        /// Static initializers run in textual order, so this array must stay above the fields that
        /// alias it.
        /// </summary>
        private static string[] m_CopyAvailableMetaclasses = new string[] {"Object", "Note"};
        /// <summary>
        /// This field is an alias, not a copy: cut, copy and delete-from-view share one array
        /// instance, so changing an element through any of them changes all three. If this line
        /// moved above m_CopyAvailableMetaclasses, it would read null.
        /// </summary>
        private static string[] m_CutAvailableMetaclasses = m_CopyAvailableMetaclasses;
        private static string[] m_DeleteFromViewAvailableMetaclasses = m_CopyAvailableMetaclasses;
        /// <summary>
        /// Nineteen element metaclasses for which optimize-selected-size is registered. "Note" and
        /// "Object" are among them, like the other lists.
        /// </summary>
        private static string[] m_OptimizeSelectedMetaclasses = new string[] { "Activity", "Actor", "Class", "Component", "Decision", "Synchronization Bar", "History", "Interface", "Node", "Note", "Object", "Package", "Signal Receipt", "Signal Sending", "State", "Subsystem", "Swimlane", "System Boundary", "Use Case"};
        /// <summary>
        /// Extends the copy list with the two link metaclasses, "Note Link" and "Dependency Link".
        /// </summary>
        private static string[] m_DeleteAvailableMetaclasses = new string[] {"Object", "Note", "Note Link", "Dependency Link"};
        private static string[] m_AddAsShortcutAvailableMetaclasses = new string[] {"Object", "Note"};
        /// <summary>
        /// This is the same array instance as the delete list, as is the select-in-model-view field
        /// below it, so all three change together.
        /// </summary>
        private static string[] m_ShowElementsOnDiagramAvailableMetaclasses = m_DeleteAvailableMetaclasses;
        private static string[] m_SelectInModelViewAvailableMetaclasses = m_DeleteAvailableMetaclasses;
    }
}
