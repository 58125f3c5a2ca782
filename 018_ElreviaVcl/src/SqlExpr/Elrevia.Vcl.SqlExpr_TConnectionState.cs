namespace Elrevia.Vcl.SqlExpr
{
    /// <summary>
    /// Six connection states as byte values, from csStateClosed at 0 through csStateDisconnecting
    /// at 5.
    /// </summary>
    public enum TConnectionState : byte
    {
        csStateClosed = 0,
        csStateOpen = 1,
        csStateConnecting = 2,
        csStateExecuting = 3,
        csStateFetching = 4,
        csStateDisconnecting = 5
    }
}
