namespace Elrevia.Vcl.DBXpress
{
    /// <summary>
    /// Four isolation levels numbered 0 to 3 over uint, ending with xilCUSTOM.
    /// </summary>
    public enum TTransIsolationLevel : uint
    {
        xilREADCOMMITTED = 0,
        xilREPEATABLEREAD = 1,
        xilDIRTYREAD = 2,
        xilCUSTOM = 3
    }
}
