namespace Elrevia.Together.EcoDiagram.Actions
{
    /// <description>Contains constants defining text items private to the some particular package or classifier.
    /// These items will be displayed in the menu corresponding to the
    /// popup context menu associeted to the particular element on the Class diagram.
    /// </description>
    /// <stereotype>constant_def</stereotype>
    internal struct ClassDiagramMenuItemText
    {
        /// <summary>Represents the text_create_package label.</summary>
        public const string CREATE_PACKAGE = "text_create_package";

        /// <summary>Represents the text_create_class label.</summary>
        public const string CREATE_CLASS = "text_create_class";

        /// <summary>Represents the text_create_interface label.</summary>
        public const string CREATE_INTERFACE = "text_create_interface";

        /// <summary>Represents the text_create_operation label.</summary>
        public const string CREATE_OPERATION = "text_create_operation";

        /// <summary>Represents the text_create_constructor label.</summary>
        public const string CREATE_CONSTRUCTOR = "text_create_constructor";

        /// <summary>Represents the text_create_attribute label.</summary>
        public const string CREATE_ATTRIBUTE = "text_create_attribute";

        /// <summary>Represents the text_create_property label.</summary>
        public const string CREATE_PROPERTY = "text_create_property";

        /// <summary>Represents the text_open_source label.</summary>
        public const string OPEN_SOURCE = "text_open_source";

        /// <summary>Represents the text_import_class label.</summary>
        public const string IMPORT_CLASS = "text_import_class";

        /// <summary>Represents the text_unlink_class label.</summary>
        public const string UNLINK_CLASS = "text_unlink_class";

        /// <summary>Represents the text_choose_class_group label.</summary>
        public const string CHOOSE_CLASS_GROUP = "text_choose_class_group";

        /// <summary>Represents the text_choose_class label.</summary>
        public const string CHOOSE_CLASS = "text_choose_class";

        /// <summary>Represents the text_select_class_in_model_view label.</summary>
        public const string SELECT_CLASS_IN_MODEL_VIEW = "text_select_class_in_model_view";

        /// <summary>Represents the text_add_operation label.</summary>
        public const string ADD_OPERATION = "text_add_operation";

        /// <summary>Represents the text_add_attribute label.</summary>
        public const string ADD_ATTRIBUTE = "text_add_attribute";

        /// <summary>Represents the text_add_property label.</summary>
        public const string ADD_PROPERTY = "text_add_property";

        /// <summary>Represents the text_add_class_diagram label.</summary>
        public const string CREATE_CLASS_DIAGRAM = "text_add_class_diagram";
    }
}
