namespace Elrevia.Together.EcoDiagram.Actions
{
    /// <description>Contains constants defining priorities of the certain actions, if they are specified to be
    /// in the toolbar of the application.
    /// </description>
    /// <stereotype>constant_def</stereotype>
    internal struct ClassDiagramToolbarPriorities
    {
        /// <summary>Represents the priority of the create package action.</summary>
        public const int CREATE_PACKAGE = 10;

        /// <summary>Represents the priority of the create class action.</summary>
        public const int CREATE_CLASS = 15;

        /// <summary>Represents the priority of the create interface action.</summary>
        public const int CREATE_INTERFACE = 20;

        /// <summary>Represents the priority of the create generalization link action.</summary>
        public const int CREATE_GENERALIZATION_LINK = 35;

        /// <summary>Represents the priority of the create association link action.</summary>
        public const int CREATE_ASSOCIATION_LINK = 40;

        /// <summary>Represents the priority of the create dependency link action.</summary>
        public const int CREATE_DEPENDENCY_LINK = 45;

        /// <summary>Represents the priority of the create object action.</summary>
        public const int CREATE_OBJECT = 50;
    }
}
