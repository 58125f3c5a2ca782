namespace Elrevia.Vcl.SqlExpr
{
    /// <summary>
    /// Three command kinds as byte values: query, table and stored procedure.
    /// </summary>
    public enum TSQLCommandType : byte
    {
        ctQuery = 0,
        ctTable = 1,
        ctStoredProc = 2
    }
}
