namespace Elrevia.Together.EcoDiagram.Actions
{
    /// <description>Contains constants defining insert group menu item priorities.
    /// </description>
    /// <stereotype>constant_def</stereotype>
    internal struct InsertGroupMenuPriorities
    {
        /// <summary>Represents the insert group menu item priority for add operation action.</summary>
        public const int ADD_OPERATION = 10;

        /// <summary>Represents the insert group menu item priority for add property action.</summary>
        public const int ADD_PROPERTY = 12;

        /// <summary>Represents the insert group menu item priority for add attribute action.</summary>
        public const int ADD_ATTRIBUTE = 15;
    }
}
