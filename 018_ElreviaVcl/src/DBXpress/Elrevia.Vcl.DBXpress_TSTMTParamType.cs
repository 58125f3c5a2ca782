namespace Elrevia.Vcl.DBXpress
{
    /// <summary>
    /// Five parameter kinds, from paramUNKNOWN at 0 through paramRET at 4.
    /// </summary>
    public enum TSTMTParamType : uint
    {
        paramUNKNOWN = 0,
        paramIN = 1,
        paramOUT = 2,
        paramINOUT = 3,
        paramRET = 4
    }
}
