/*
 * The handler gets the SQLTRACEDesc and the LogTrace switch by ref, so its edits reach the caller.
 */
namespace Elrevia.Vcl.SqlExpr
{
    public delegate void TTraceEvent(object Sender, ref SQLTRACEDesc CBInfo, ref bool LogTrace);
}
