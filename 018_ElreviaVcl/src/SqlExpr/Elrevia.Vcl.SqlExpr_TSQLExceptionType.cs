namespace Elrevia.Vcl.SqlExpr
{
    /// <summary>
    /// Five exception categories as byte values 0 to 4.
    /// </summary>
    public enum TSQLExceptionType : byte
    {
        exceptConnection = 0,
        exceptCommand = 1,
        exceptCursor = 2,
        exceptMetaData = 3,
        exceptUseLast = 4
    }
}
