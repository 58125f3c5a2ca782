using Elrevia.Together.OpenAPI3.Core;
using Elrevia.Together.OpenAPI3.Core.Element;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Element;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Actions;

namespace Elrevia.Together.DiagramBasics.Actions
{
	/// <summary>
	/// Diagram actions declared in action descriptors xml file.
	/// </summary>
	public struct DiagramAction{
		/// <summary>
		/// These ids must match the ids in the action descriptors file; changing one here without
		/// the file breaks the lookup.
		/// </summary>
		public const string CREATE_CLASS_DIAGRAM = "$create_class_diagram";
		public const string CREATE_USECASE_DIAGRAM = "$create_use_case_diagram";
		public const string CREATE_STATECHART_DIAGRAM = "$create_statechart_diagram";
		public const string CREATE_ACTIVITY_DIAGRAM = "$create_activity_diagram";
		public const string CREATE_COMPONENT_DIAGRAM = "$create_component_diagram";
		public const string CREATE_DEPLOYMENT_DIAGRAM = "$create_deployment_diagram";
		public const string CREATE_COLLABORATION_DIAGRAM = "$create_collaboration_diagram";
		public const string CREATE_SEQUENCE_DIAGRAM = "$create_sequence_diagram";
		public const string CREATE_NOTE = "$create_note";
		public const string CREATE_OBJECT = "$create_object";
		public const string CREATE_NOTE_LINK = "$create_note_link";
		public const string CREATE_PACKAGE = "$create_package";
		public const string CREATE_CLASS = "$create_class";
		public const string CREATE_INTERFACE = "$create_interface";
		public const string CREATE_OPERATION = "$create_operation";
		public const string CREATE_ATTRIBUTE = "$create_attribute";
		public const string CREATE_PROPERTY = "$create_property";
		public const string CREATE_ACTOR = "$create_actor";
		public const string CREATE_USECASE = "$create_usecase";
		public const string CREATE_SYSTEM_BOUNDARY = "$create_system_boundary";
		public const string CREATE_EXTENSION_POINT = "$create_extension_point";
        public const string CREATE_STATE = "$create_state";
		public const string CREATE_START = "$create_start";
		public const string CREATE_END = "$create_end";
		public const string CREATE_HISTORY = "$create_history";
		public const string CREATE_HFORK = "$create_hfork";
		public const string CREATE_VFORK = "$create_vfork";
        public const string CREATE_INTERNAL_TRANSITION = "$create_internal_transition";
        public const string CREATE_DEFERRED_EVENT = "$create_deferred_event";
        public const string CREATE_ACTIVITY = "$create_activity";
        public const string CREATE_DECISION = "$create_decision";
        public const string CREATE_SIGNAL_RECEIPT = "$create_signal_receipt";
        public const string CREATE_SIGNAL_SEND = "$create_signal_send";
        /// <summary>
        /// The id string is spelled "swimline" while the constant says SWIMLANE; both sides must
        /// keep the same spelling.
        /// </summary>
        public const string CREATE_SWIMLANE = "$create_swimline";
		public const string CREATE_COMPONENT = "$create_component";
		public const string CREATE_SUBSYSTEM = "$create_subsystem";
		public const string CREATE_COMPONENT_INTERFACE = "$create_component_interface";
		public const string CREATE_NODE = "$create_node";
		public const string CREATE_OBJECT_ACTOR = "$create_object_actor";
		public const string CREATE_CLASS_FOR_OBJECT = "$create_class_for_object";
		public const string CREATE_INTERFACE_FOR_OBJECT = "$create_interface_for_object";
		public const string OPEN_SOURCE = "$open_source";
		public const string PRINT = "$print";
		public const string SAVE_AS_IMAGE = "$save_as_image";
		public const string DO_FULL_LAYOUT = "$do_full_layout";
		public const string OPTIMIZE_ALL_SIZE = "$optimize_all_size";
		public const string OPTIMIZE_SELECTED_SIZE = "$optimize_selected_size";
		public const string ZOOM_IN = "$zoom_in";
		public const string ZOOM_OUT = "$zoom_out";
		public const string TO_ACTUAL_SIZE = "$to_actual_size";
		public const string FIT_IN_WINDOW = "$fit_in_window";
		public const string SHORTCUTS = "$shortcuts";
		public const string DELETE_FROM_VIEW = "$delete_from_view";
		public const string PASTE_SHORTCUT = "$paste_shortcut";
		public const string HYPERLINKS = "$hyperlinks";
		/// <summary>
		/// The dotted suffix makes this id differ from HYPERLINKS; the two are separate ids.
		/// </summary>
		public const string HYPERLINKS_DYNAMIC = "$hyperlinks.dynamic";
		public const string IMPORT_CLASS = "$import_class";
		public const string UNLINK_CLASS = "$unlink_class";
		public const string UPDATE_DIAGRAM = "$update_diagram";
		public const string SELECT_ALL = "$select_all";
		public const string ADD_NEW_DIAGRAM = "$add_new_diagram";
		public const string CREATE_CONSTRUCTOR = "$create_constructor";
		public const string CREATE_DESTRUCTOR = "$create_destructor";
	}

	/// <summary>
	/// This is the structure for the action group constants
	/// (action group id)
	/// </summary>
	public struct DiagramActionGroup {
		/// <summary>
		/// Group ids share the "$diagram.basic." prefix and must equal the group ids used where the
		/// actions are declared.
		/// </summary>
		public const string CREATE = "$diagram.basic.create_new";
		public const string CREATE_DIAGRAM = "$diagram.basic.create_diagram";
		public const string OTHER_DIAGRAM = "$diagram.basic.create_other_diagram";
		public const string ADD = "$diagram.basic.add";
		public const string ZOOM = "$diagram.basic.zoom";
		public const string VIEW = "$diagram.basic.view";
		public const string LAYOUT = "$diagram.basic.layout";
		public const string NOTE = "$diagram.basic.note";
		public const string OBJECT = "$diagram.basic.object";
		public const string INSERT = "$diagram.basic.insert";
		public const string UPDATE = "$diagram.basic.update";
	}


	/// <summary>
	/// This is the structure containing the small image names 
	/// for actions displayed in the toolbar (16x16 size).
	/// Constants for small images displayed in the Diagram Explorer
	/// and in the "Main Menu->Diagram" menu are defined in  
	/// the DiagramMenuItemImages structure.
	/// </summary>
	public struct DiagramActionSmallImages {
		/// <summary>
		/// Image names end in their pixel size; the 16 set serves the toolbar and the 32 set the
		/// large images.
		/// </summary>
		public const string CREATE_NOTE = "tb_note16";
		public const string CREATE_OBJECT = "tb_object16";
		public const string CREATE_NOTE_LINK = "tb_note_link16";
		public const string CREATE_GENERALIZATION_LINK = "tb_generalization_link16";
		public const string CREATE_ASSOCIATION_LINK = "tb_association_link16";
		public const string CREATE_DEPENDENCY_LINK = "tb_dependency_link16";
		public const string CREATE_AGGREGATES_LINK = "tb_aggregates_link16";
	}



	/// <summary>
	/// This is the structure containing the large image names 
	/// for actions displayed in the toolbar (32x32 size).
	/// </summary>
	internal struct DiagramActionLargeImages {
		public const string CREATE_NOTE = "note32";
		public const string CREATE_OBJECT = "object32";
	}


	/// <summary>
	/// This is the structure containing the labels 
	/// for actions displayed as dialogs.
	/// </summary>
	internal struct DiagramDialogLabels {
		public const string CREATE_NOTE = "label_create_note";
		public const string CREATE_OBJECT = "label_create_object";
	}


	/// <summary>
	/// This is the structure containing the texts for diagram toolbox items.
	/// </summary>
	public struct DiagramToolboxText {
		public const string CREATE_NOTE = "tb_text_create_note";
		public const string CREATE_OBJECT = "tb_text_create_object";
		public const string CREATE_NOTE_LINK = "tb_text_create_note_link";
		public const string CREATE_GENERALIZATION_LINK = "tb_text_create_generalization_link";
		public const string CREATE_ASSOCIATION_LINK = "tb_text_create_association_link";
		public const string CREATE_DEPENDENCY_LINK = "tb_text_create_dependency_link";
		public const string CREATE_AGGREGATES_LINK = "tb_text_create_aggregates_link";
	}


	/// <summary>
	/// This is the structure containing the texts and images 
	/// for actions displayed in menu items.
	/// </summary>
	internal struct DiagramMenuItemImages {
		/// <summary>
		/// These reuse the same image names as the toolbar small images, so one image serves both
		/// places.
		/// </summary>
		public const string CREATE_NOTE = "tb_note16";
		public const string CREATE_OBJECT = "tb_object16";
		public const string ADD_NEW_DIAGRAM = "tp_project16";
	}


	/// <summary>
	/// This is the structure containing the texts 
	/// for actions displayed in menu items.
	/// </summary>
	internal struct DiagramMenuItemText {
		/// <summary>
		/// Values are resource keys for menu texts, not the texts themselves.
		/// </summary>
		public const string CREATE_NOTE = "menu_text_create_note";
		public const string CREATE_OBJECT = "menu_text_create_object";
		public const string PRINT = "menu_text_print";
		public const string SAVE_AS_IMAGE = "menu_text_save_as_image";
		public const string DO_FULL_LAYOUT = "menu_text_do_full_layout";
		public const string OPTIMIZE_ALL_SIZE = "menu_text_optimize_all_size";
		public const string OPTIMIZE_SELECTED_SIZE = "menu_text_optimize_selected_size";
		public const string ZOOM_IN = "menu_text_zoom_in";
		public const string ZOOM_OUT = "menu_text_zoom_out";
		public const string TO_ACTUAL_SIZE = "menu_text_to_actual_size";
		public const string FIT_IN_WINDOW = "menu_text_fit_in_window";
		public const string DELETE_FROM_VIEW = "menu_text_delete_from_view";
		public const string ZOOM = "menu_text_zoom";
		public const string LAYOUT = "menu_text_layout";
		public const string CREATE_NEW = "menu_text_create_new";
		public const string PASTE_SHORTCUT = "menu_text_paste_shortcut";
		public const string UPDATE_DIAGRAM = "menu_text_update_diagram";
		public const string SELECT_IN_MODEL_VIEW = "menu_text_select_in_model_view";
		public const string SELECT_ALL = "menu_text_select_all";
		public const string ADD_NEW_DIAGRAM = "menu_text_add_new_diagram";
	}



	/// <summary>
	/// This is the structure containing diagram action's 
	/// priorities for action group diagram.creation
	/// </summary>
	public struct DiagramCreateActionPriorities {
		/// <summary>
		/// Diagram creation actions take 50 to 57, below every element creation action, so they
		/// sort first in the group.
		/// </summary>
		public const int CREATE_CLASS_DIAGRAM= 50;
		public const int CREATE_USECASE_DIAGRAM=51;
		public const int CREATE_SEQUENCE_DIAGRAM=52;
		public const int CREATE_COLLABORATION_DIAGRAM=53;
		public const int CREATE_STATECHART_DIAGRAM=54;
		public const int CREATE_ACTIVITY_DIAGRAM=55;
		public const int CREATE_COMPONENT_DIAGRAM=56;
		public const int CREATE_DEPLOYMENT_DIAGRAM=57;
		
		/// <summary>
		/// Element actions are banded by hundreds per diagram kind: 100s class, 200s use case, 300s
		/// component, 900s state and activity, 1000s note.
		/// </summary>
		public const int CREATE_PACKAGE=110;
		public const int CREATE_CLASS=115;
		public const int CREATE_INTERFACE=120;
		public const int CREATE_OPERATION=125;
		public const int CREATE_CONSTRUCTOR=126;
		public const int CREATE_DESTRUCTOR=127;
		/// <summary>
		/// CREATE_ATTRIBUTE is 124, so it sorts before CREATE_OPERATION at 125 although it is
		/// declared after it.
		/// </summary>
		public const int CREATE_ATTRIBUTE=124;
		public const int CREATE_PROPERTY=135;
		public const int CREATE_ACTOR=210;
		public const int CREATE_USECASE=215;
		public const int CREATE_SYSTEM_BOUNDARY=220;
		public const int CREATE_EXTENSION_POINT=225;
		public const int CREATE_SUBSYSTEM=310;
		public const int CREATE_NODE=315;
		public const int CREATE_COMPONENT=320;
		public const int CREATE_COMPONENT_INTERFACE=325;
		public const int CREATE_ACTIVITY=910;
		public const int CREATE_DECISION=915;
		public const int CREATE_SIGNAL_RECEIPT=920;
		public const int CREATE_SIGNAL_SEND=925;
		public const int CREATE_STATE=930;
		public const int CREATE_START=935;
		public const int CREATE_END=940;
		public const int CREATE_HISTORY=945;
		public const int CREATE_INTERNAL_TRANSITION=950;
		public const int CREATE_DEFERRED_EVENT=955;
		public const int CREATE_OBJECT=960;
		public const int CREATE_HFORK=965;
		public const int CREATE_VFORK=970;
		public const int CREATE_SWIMLANE=975;
		public const int CREATE_OBJECT_ACTOR=980;
		public const int CREATE_NOTE=1010;
	}



	/// <summary>
	/// This is the structure containing diagram action's 
	/// priorities for action group diagram.layout
	/// </summary>
	public struct DiagramLayoutActionPriorities {
		/// <summary>
		/// Steps of ten leave room to insert new actions between existing ones without renumbering.
		/// </summary>
		public const int DO_FULL_LAYOUT = 10;
		public const int OPTIMIZE_ALL_SIZE = 20;
	}


	/// <summary>
	/// This is the structure containing diagram action's 
	/// priorities for action group diagram.zoom
	/// </summary>
	public struct DiagramZoomActionPriorities {
		public const int ZOOM_IN = 10;
		public const int ZOOM_OUT = 20;
		public const int TO_ACTUAL_SIZE = 30;
		public const int FIT_IN_WINDOW = 40;
	}



	/// <summary>
	/// This is the structure containing diagram action's 
	/// priorities for action group toolbar priorities Create Note
	/// </summary>
	internal struct DiagramNoteToolbarPriorities {
		public const int CREATE_NOTE = 10;
		public const int CREATE_NOTE_LINK = 15;
	}



	/// <summary>
	/// This is the structure containing diagram action's 
	/// priorities for action group diagram.edit
	/// </summary>
	public struct DiagramEditActionPriorities {
		/// <summary>
		/// DELETE_FROM_VIEW and SELECT_ALL share 50; their relative order is not fixed by these
		/// values.
		/// </summary>
		public const int DELETE_FROM_VIEW = 50;
		/// <summary>
		/// PASTE_SHORTCUT at 35 sorts before both actions with 50.
		/// </summary>
		public const int PASTE_SHORTCUT = 35;
		public const int SELECT_ALL = 50;
	}



	/// <summary>
	/// This is the structure containing diagram action's 
	/// priorities for action group diagram.update
	/// </summary>
	internal struct DiagramUpdateActionPriorities {
		public const int UPDATE_DIAGRAM = 10;
	}


	/// <summary>
	/// This is the structure containing diagram action's 
	/// priorities for action group selection
	/// </summary>
	public struct DiagramSelectActionPriorities {
		/// <summary>
		/// OPEN_SOURCE at 5 is the lowest here and sorts first in the selection group.
		/// </summary>
		public const int OPEN_SOURCE = 5;
		public const int SELECT_IN_MODEL_VIEW = 10;
		public const int OPTIMIZE_SELECTED_SIZE = 20;
	}
}
