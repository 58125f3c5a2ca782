/*
 * The nine replies a TSQLCallbackEvent handler can return, numbered 0 through 8 as uint.
 */
namespace Elrevia.Vcl.DBXpress
{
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
