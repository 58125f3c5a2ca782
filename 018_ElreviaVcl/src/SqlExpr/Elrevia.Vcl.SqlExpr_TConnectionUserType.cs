namespace Elrevia.Vcl.SqlExpr
{
    /// <summary>
    /// Two user kinds, eUserMonitor at 0 and eUserDataSet at 1, stored as byte.
    /// </summary>
    public enum TConnectionUserType : byte
    {
        eUserMonitor = 0,
        eUserDataSet = 1
    }
}
