/*
 * Trace category ordinals 0 to 10. Ordinal n becomes bit 1 << n in TSQLTraceFlags; for example,
 * traceSTMT at 3 becomes 8.
 */
namespace Elrevia.Vcl.SqlExpr
{
    public enum TSQLTraceFlag : byte
    {
        traceQPREPARE = 0,
        traceQEXECUTE = 1,
        traceERROR = 2,
        traceSTMT = 3,
        traceCONNECT = 4,
        traceTRANSACT = 5,
        traceBLOB = 6,
        traceMISC = 7,
        traceVENDOR = 8,
        traceDATAIN = 9,
        traceDATAOUT = 10
    }
}
