/*
 * The handler receives the SQLTRACEDesc by ref, so any change it makes reaches the caller.
 */
namespace Elrevia.Vcl.SqlExpr
{
    public delegate void TTraceLogEvent(object Sender, ref SQLTRACEDesc CBInfo);
}
