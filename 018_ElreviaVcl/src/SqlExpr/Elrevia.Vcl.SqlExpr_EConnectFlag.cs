namespace Elrevia.Vcl.SqlExpr
{
    /// <summary>
    /// Three connect actions stored as byte values 0 to 2.
    /// </summary>
    public enum EConnectFlag : byte
    {
        eConnect = 0,
        eReconnect = 1,
        eDisconnect = 2
    }
}
