namespace Elrevia.Vcl.SqlExpr
{
    /// <summary>
    /// Four table scope ordinals 0 to 3; TTableScopes stores each one as bit 1 &lt;&lt; n.
    /// </summary>
    public enum TTableScope : byte
    {
        tsSynonym = 0,
        tsSysTable = 1,
        tsTable = 2,
        tsView = 3
    }
}
