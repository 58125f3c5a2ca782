namespace Elrevia.Together.EcoDiagram.Actions
{
    /// <description>Contains constants defining data-entry-dialogs labels of Class diagram.
    /// These labels are used as labels for the text boxes in the data-entry dialog of the
    /// particular action.
    /// </description>
    /// <stereotype>constant_def</stereotype>
    internal struct ClassDiagramDialogLabels
    {
        /// <summary>Represents the label_create_package label.</summary>
        public const string CREATE_PACKAGE = "label_create_package";

        /// <summary>Represents the label_create_class label.</summary>
        public const string CREATE_CLASS = "label_create_class";

        /// <summary>Represents the label_create_interface label.</summary>
        public const string CREATE_INTERFACE = "label_create_interface";

        /// <summary>Represents the label_create_operation label.</summary>
        public const string CREATE_OPERATION = "label_create_operation";

        /// <summary>Represents the label_create_attribute label.</summary>
        public const string CREATE_ATTRIBUTE = "label_create_attribute";

        /// <summary>Represents the label_create_property label.</summary>
        public const string CREATE_PROPERTY = "label_create_property";

        /// <summary>Represents the label_create_class_diagram label.</summary>
        public const string CREATE_CLASS_DIAGRAM = "label_create_class_diagram";
    }
}
