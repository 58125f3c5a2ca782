namespace Elrevia.Together.EcoDiagram.Actions
{
    /// <description>Contains constants defining toolbox text items of class diagram.
    /// </description>
    /// <stereotype>constant_def</stereotype>
    internal struct ClassDiagramToolboxText
    {
        /// <summary>Represents the tb_text_create_package label.</summary>
        public const string CREATE_PACKAGE = "tb_text_create_package";

        /// <summary>Represents the tb_text_create_class label.</summary>
        public const string CREATE_CLASS = "tb_text_create_class";

        /// <summary>Represents the tb_text_create_interface label.</summary>
        public const string CREATE_INTERFACE = "tb_text_create_interface";
    }
}
