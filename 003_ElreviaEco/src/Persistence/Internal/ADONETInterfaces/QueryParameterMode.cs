/*
 * Four parameter modes; pmUnknown is the zero default of a field.
 */
namespace Elrevia.Eco.Persistence.Internal.ADONETInterfaces
{
    #region Enums
    public enum QueryParameterMode : byte
    {
        pmUnknown,
        pmLiterals,
        pmQuestionMarks,
        pmAtPrefix
    }
    #endregion
}
