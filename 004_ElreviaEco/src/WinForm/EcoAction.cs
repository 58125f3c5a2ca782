namespace Elrevia.Eco.WinForm
{
    /// <summary>
    /// Specifies what actionname to associate the perform with.
    /// </summary>
    public enum EcoAction
    {
        /// <summary>
        /// Perform no action.
        /// </summary>
        None,

        /// <summary>
        /// Perform the database update.
        /// </summary>
        UpdateDatabase,

        /// <summary>
        /// Performs an undo actions.
        /// </summary>
        Undo,

        /// <summary>
        /// Perform a redo action.
        /// </summary>
        Redo,

        /// <summary>
        /// Set a new checkpoint.
        /// </summary>
        SetCheckPoint,

        /// <summary>
        /// Toggle Active state.
        /// </summary>
        ToggleActive,

        /// <summary>
        /// Create the Database Schema  
        /// </summary>
        CreateSchema 
    }
}
