/*
 * Bit-set form of TSQLTraceFlag, where each member equals 1 shifted left by the ordinal of the
 * same-named member.
 */
namespace Elrevia.Vcl.SqlExpr
{
    using Elrevia.Delphi.System;
    using System;

    /// <summary>
    /// Eleven bits reach 0x400, which overflows a byte, so the enum uses ushort. All flags together
    /// make 0x7FF.
    /// </summary>
    [Serializable, Flags, TSetElementType(typeof(TSQLTraceFlag))]
    public enum TSQLTraceFlags : ushort
    {
        traceQPREPARE = 1,
        traceQEXECUTE = 2,
        traceERROR = 4,
        traceSTMT = 8,
        traceCONNECT = 0x10,
        traceTRANSACT = 0x20,
        traceBLOB = 0x40,
        traceMISC = 0x80,
        traceVENDOR = 0x100,
        traceDATAIN = 0x200,
        traceDATAOUT = 0x400
    }
}
