namespace Elrevia.Together.EcoDiagram.Actions
{
    /// <description>Contains constants defining menu items images (small icons) of class diagram.
    /// </description>
    /// <stereotype>constant_def</stereotype>
    public struct ClassDiagramMenuItemImage
    {
        /// <summary>Represents the "tb_package16" small image of the corresponding menu item.
        /// </summary>
        public const string CREATE_PACKAGE = "tb_package16";

        /// <summary>Represents the "tb_class16" small image of the corresponding menu item.
        /// </summary>
        public const string CREATE_CLASS = "tb_class16";

        /// <summary>Represents the "tb_interface16" small image of the corresponding menu item.
        /// </summary>
        public const string CREATE_INTERFACE = "tb_interface16";

        /// <summary>Represents the "tb_operation16" small image of the corresponding menu item.
        /// </summary>
        public const string CREATE_OPERATION = "tb_operation16";

        /// <summary>Represents the "tb_operation16" small image of the corresponding menu item.
        /// </summary>
        public const string CREATE_CONSTRUCTOR = "tb_operation16";

        /// <summary>Represents the "tb_attribute16" small image of the corresponding menu item.
        /// </summary>
        public const string CREATE_ATTRIBUTE = "tb_attribute16";

        /// <summary>Represents the "tb_property16" small image of the corresponding menu item.
        /// </summary>
        public const string CREATE_PROPERTY = "tb_property16";

        /// <summary>Represents the "tb_class16" small image of the corresponding menu item.
        /// </summary>
        public const string CLASS = "tb_class16";

        /// <summary>Represents the "tb_interface16" small image of the corresponding menu item.
        /// </summary>
        public const string INTERFACE = "tb_interface16";

        /// <summary>Represents the "tb_class16" small image of the corresponding menu item.
        /// </summary>
        public const string SC_CLASS = "tb_class16";

        /// <summary>Represents the "tb_interface16" small image of the corresponding menu item.
        /// </summary>
        public const string SC_INTERFACE = "tb_interface16";

        /// <summary>Represents the "tb_operation16" small image of the corresponding menu item.
        /// </summary>
        public const string OPERATION = "tb_operation16";

        /// <summary>Represents the "class_diagram16" small image of the corresponding menu item.
        /// </summary>
        public const string CREATE_CLASS_DIAGRAM = "class_diagram16";
    }
}
