namespace Elrevia.Together.EcoDiagram.Actions
{
    /// <description>Contains constants which denote groups of the class diagram object menu.
    /// </description>
    /// <stereotype>constant</stereotype>
    /// <disable_undo/>
    internal struct ClassDiagramGroup
    {
        /// <summary>Represents the $diagram.class.object_choose_class.</summary>
        public const string OBJECT_CHOOSE_CLASS = "$diagram.class.object_choose_class";

        /// <summary>Represents the $diagram.class.object_choose_class_dynamic.</summary>
        public const string OBJECT_CHOOSE_CLASS_DYNAMIC = "$diagram.class.object_choose_class_dynamic";

        /// <summary>Represents the $diagram.class.object_class_related.</summary>
        public const string OBJECT_CLASS_RELATED = "$diagram.class.object_class_related";
    }
}
