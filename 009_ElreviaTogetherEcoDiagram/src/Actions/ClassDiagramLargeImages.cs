namespace Elrevia.Together.EcoDiagram.Actions
{
    /// <description>Contains constants defining large images of class diagram.
    /// </description>
    /// <stereotype>constant_def</stereotype>
    internal struct ClassDiagramLargeImages
    {
        /// <summary>Represents the "package32" larg image of the corresponding menu item.
        /// </summary>
        public const string CREATE_PACKAGE = "package32"; //NOI18N

        /// <summary>Represents the "class32" larg image of the corresponding menu item.
        /// </summary>
        public const string CREATE_CLASS = "class32"; //NOI18N

        /// <summary>Represents the "interface32" larg image of the corresponding menu item.
        /// </summary>
        public const string CREATE_INTERFACE = "interface32"; //NOI18N

        /// <summary>Represents the "operation32" larg image of the corresponding menu item.
        /// </summary>
        public const string CREATE_OPERATION = "operation32"; //NOI18N

        /// <summary>Represents the "attribute32" larg image of the corresponding menu item.
        /// </summary>
        public const string CREATE_ATTRIBUTE = "attribute32"; //NOI18N

        /// <summary>Represents the "property32" larg image of the corresponding menu item.
        /// </summary>
        public const string CREATE_PROPERTY = "property32"; //NOI18N

        /// <summary>Represents the "class_diagram32" larg image of the corresponding menu item.
        /// </summary>
        public const string CREATE_CLASS_DIAGRAM = "class_diagram32"; //NOI18N
    }
}
