namespace Elrevia.Vcl.DBXpress
{
    /// <summary>
    /// Four driver options numbered 0 to 3 over uint.
    /// </summary>
    public enum TSQLDriverOption : uint
    {
        eDrvBlobSize = 0,
        eDrvCallBack = 1,
        eDrvCallBackInfo = 2,
        eDrvRestrict = 3
    }
}
