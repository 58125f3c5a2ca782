/*
 * Declares a parameterless delegate type whose callers receive a string result.
 */
namespace Elrevia.Eco.Internal.BoldPMappersDefault
{
    #region Delegate Types
    public delegate string TExternalIdGenerator();
    #endregion
}
