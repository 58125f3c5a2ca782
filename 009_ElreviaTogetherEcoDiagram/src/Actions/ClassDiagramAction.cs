namespace Elrevia.Together.EcoDiagram.Actions
{
    /// <description>Contains constants defining identifiers of Class diagram actions.
    /// </description>
    /// <stereotype>constant_def</stereotype>
    /// <disable_undo/>
    internal struct ClassDiagramAction
    {
        /// <summary>Represents the $diagram.class.choose_class_dynamic action identifier.</summary>
        public const string CHOOSE_CLASS_DYNAMIC = "$diagram.class.choose_class_dynamic";

        /// <summary>Represents the $diagram.class.choose_class action identifier.</summary>
        public const string CHOOSE_CLASS = "$diagram.class.choose_class";

        /// <summary>Represents the $diagram.class.select_class_in_model_view action identifier.</summary>
        public const string SELECT_CLASS_IN_MODEL_VIEW = "$diagram.class.select_class_in_model_view";

        /// <summary>Represents the $diagram.class.add_operation action identifier.</summary>
        public const string ADD_OPERATION = "$diagram.class.add_operation";

        /// <summary>Represents the $diagram.class.add_attribute action identifier.</summary>
        public const string ADD_ATTRIBUTE = "$diagram.class.add_attribute";

        /// <summary>Represents the $diagram.class.add_property action identifier.</summary>
        public const string ADD_PROPERTY = "$diagram.class.add_property";
    }
}
