namespace Elrevia.Vcl.BDE
{
    /// <summary>
    /// What a callback answers the engine: take its default, go on, stop, check the input,
    /// yes or no, partial assistance, skip the item, or retry.
    /// </summary>
    public enum CBRType : uint
    {
        cbrUSEDEF = 0,
        cbrCONTINUE = 1,
        cbrABORT = 2,
        cbrCHKINPUT = 3,
        cbrYES = 4,
        cbrNO = 5,
        cbrPARTIALASSIST = 6,
        cbrSKIP = 7,
        cbrRETRY = 8
    }
}

namespace Elrevia.Vcl.BDE
{
    /// <summary>The kind of a server call reported by the SQL-wait callback: a return or an SQL call.</summary>
    public enum CBSCType : byte
    {
        cbscRETURN = 0,
        cbscSQL = 1
    }
}
