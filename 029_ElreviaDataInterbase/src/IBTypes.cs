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

  /*
   * Commands: option, transaction and subtype codes the driver passes to bdpint15.
   */
  internal class Commands
  {
    // connection options (SQLSetConnectionOption)
    public const int IB_CONN_TPB = 1;
    public const int IB_CONN_ROLE = 2;
    public const int IB_CONN_CHARSET = 3;
    public const int IB_CONN_DIALECT = 4;
    public const int IB_CONN_WAITONLOCKS = 5;
    public const int IB_CONN_COMMITRETAIN = 6;
    public const int IB_CONN_ROLLBACKRETAIN = 7;
    // SQLTransact: 1 starts; 2 commits and 5 rolls back
    public const int IB_TRANS_START = 1;
    // statement options besides 19 (stored procedure) and 48 (dialect)
    public const int S_STMT_POPBLOB = 20;
    // parameter subtypes: CHAR rather than VARCHAR, text rather than binary blob
    public const int RENVEREL_STYPE_IB_CHAR = 51;
    public const int RENVEREL_STYPE_IB_TEXT_BLOB = 53;
  }

  /*
   * IBBlobSubtype: RDB$FIELD_SUB_TYPE of a blob
   */
  public enum IBBlobSubtype
  {
    Binary = 0,
    Text = 1
  }
}
