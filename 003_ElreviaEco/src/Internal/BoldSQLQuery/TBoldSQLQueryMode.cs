
/*
 * Four query modes; a default-valued field of this type means qmSelect.
 */
namespace Elrevia.Eco.Internal.BoldSQLQuery
{
    #region Enums
    public enum TBoldSQLQueryMode : byte
    {
        qmSelect,
        qmInsert,
        qmUpdate,
        qmDelete
    }
    #endregion
}
