namespace Elrevia.Vcl.SqlExpr
{
    /// <summary>
    /// Eight schema kinds as byte values, with stNoSchema at 0 and stPackages at 7.
    /// </summary>
    public enum TSchemaType : byte
    {
        stNoSchema = 0,
        stTables = 1,
        stSysTables = 2,
        stProcedures = 3,
        stColumns = 4,
        stProcedureParams = 5,
        stIndexes = 6,
        stPackages = 7
    }
}
