namespace Elrevia.Together.EcoDiagram.Actions
{
    /// <description>
    /// Contains constants defining object group menu item priorities.
    /// </description>
    /// <stereotype>constant_def</stereotype>
    internal struct ObjectGroupMenuPriorities
    {
        /// <summary>Represents the object group menu item priority for UnLink class action.</summary>
        public const int UNLINK_CLASS = 10;

        /// <summary>
        /// Represents the object group menu item priority for Select class in model view action.
        /// </summary>
        public const int SELECT_CLASS_IN_MODEL_VIEW = 12;

        /// <summary>
        /// Represents the object group menu item priority for Import class action.
        /// </summary>
        public const int IMPORT_CLASS = 15;
    }
}
