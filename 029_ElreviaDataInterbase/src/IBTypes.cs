/***********************************************************
 * File        : iibtypes.cs
 * Project     : dbx.net
 * Auto Created
 *
 * IBTYPES
 *
 * Data Provider containing IB Constants.
***********************************************************/


namespace Elrevia.Data.Interbase
{

  /*
   * IBTypes
   */
  internal class IBTypes
  {
    /// <summary>
    /// Physical field type codes passed to and returned by the native client. Parameters set
    /// uPhyType and columns are switched on it in SQLFillColumn, so each value must stay unique.
    /// </summary>
    public const int fldIBSHORT = 1025;
    public const int fldIBLONG  = 1026;
    public const int fldIBFLOAT = 1027;
    public const int fldIBDOUBLE = 1028;
    public const int fldIBCHAR = 1029;
    public const int fldIBVARCHAR = 1030;
    public const int fldIBTIMESTAMP = 1031;
    public const int fldIBBLOB = 1032;
    public const int fldIBDATE = 1037;
    public const int fldIBTIME = 1038;
    public const int fldIBINT64 = 1039;
    public const int fldIBARRAY = 1056;
    public const int fldIBTEXTBLOB = 1057;
    public const int fldIBDECIMAL = 1058;
    public const int fldIBNUMERIC = 1059;
  }
}
