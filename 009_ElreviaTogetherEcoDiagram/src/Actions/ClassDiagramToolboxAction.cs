namespace Elrevia.Together.EcoDiagram.Actions
{
    /// <description>Contains constants defining toolbox actions of class diagram.
    /// </description>
    /// <stereotype>constant_def</stereotype>
    internal struct ClassDiagramToolboxAction
    {
        /// <summary>Represents the $diagram.class.tbx.create_package label.</summary>
        public const string CREATE_PACKAGE = "$diagram.class.tbx.create_package";

        /// <summary>Represents the $diagram.class.tbx.create_class label.</summary>
        public const string CREATE_CLASS = "$diagram.class.tbx.create_class";

        /// <summary>Represents the $diagram.class.tbx.create_interface label.</summary>
        public const string CREATE_INTERFACE = "$diagram.class.tbx.create_interface";

        /// <summary>Represents the $diagram.class.tbx.create_object label.</summary>
        public const string CREATE_OBJECT = "$diagram.class.tbx.create_object";

        /// <summary>Represents the diagram.class.tbx.create_generalization_link label.</summary>
        public const string CREATE_GENERALIZATION_LINK = "diagram.class.tbx.create_generalization_link";

        /// <summary>Represents the diagram.class.tbx.create_association_link label.</summary>
        public const string CREATE_ASSOCIATION_LINK = "diagram.class.tbx.create_association_link";

        /// <summary>Represents the diagram.class.tbx.create_dependency_link label.</summary>
        public const string CREATE_DEPENDENCY_LINK = "diagram.class.tbx.create_dependency_link";
    }
}
