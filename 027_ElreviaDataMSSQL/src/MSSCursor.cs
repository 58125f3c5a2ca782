/*
 * Exposes an MSSCommand through the ISQLCursor interface, passing each cursor call on to the
 * command and returning its integer status code unchanged. The column metadata getters all look up
 * a Column through the command and copy one field into the caller's ref argument. Moving to
 * another result set first releases the current one through the command's Close.
 */
using System;
using System.Text;
using System.Data.SqlTypes;
using Elrevia.Data.Common;

namespace Elrevia.Data.MSSQL
{
  // MSSCursor class
  public partial class MSSCursor: Elrevia.Data.Common.ISQLCursor {
    private MSSCommand command;

    void Init() {     // 'Init' function
      command = null;
    }
    public MSSCursor(MSSCommand MSSComm) {
      Init();
      command = MSSComm;
    }
    /***************************** OVERRIDES OF ISQLCURSOR *************************************/
    public int GetRowsAffected(ref int lRowsAffected) {
      return command.GetRowsAffected(ref lRowsAffected);
    }

    public int Next() {
      return command.e();
    }

    /// <summary>
    /// Release closes the current result through the command before the command is asked for the
    /// next cursor, so the old result is finished before the new cursor is handed back through
    /// SQLCur.
    /// </summary>
    public int GetNextResult(out ISQLCursor SQLCur, ref short nResultCols) {
      Release();
      return command.GetNextCursor(out SQLCur, ref nResultCols);
    }

    public int Release() {
      return command.Close();
    }

    public short GetColumnCount() {
      return command.h();
    }

    /// <summary>
    /// This getter, like the three type and length getters below, writes to its ref argument only
    /// when the lookup returns 0 and yields a non-null Column. Otherwise the caller's value is left
    /// as it was, and the nonzero code is returned.
    /// </summary>
    public int GetColumnName(short uCol, ref string szColName) {
      int retcode = 0;
      Column tempColumn = null;
      retcode = command.a(uCol, out tempColumn);
      if (retcode == 0 && tempColumn != null) {
        szColName = tempColumn.szColName;
      }
      return retcode;
    }

    public int GetColumnTypeName(short uCol, ref string szTypeName) {
      int retcode = 0;
      Column tempColumn = null;
      retcode = command.a(uCol, out tempColumn);
      if (retcode == 0 && tempColumn != null) {
        szTypeName = tempColumn.szColTypeName;
      }
      return retcode;
    }

    public int GetColumnType(short uCol, ref short uType, ref short uSubType) {
      int retcode = 0;
      Column tempColumn = null;
      retcode = command.a(uCol, out tempColumn);
      if (retcode == 0 && tempColumn != null) {
        uType = tempColumn.uLogType;
        uSubType = tempColumn.uLogSubType;
      }
      return retcode;
    }

    public int GetColumnLength(short uCol, ref int ulLength) {
      int retcode = 0;
      Column tempColumn = null;
      retcode = command.a(uCol, out tempColumn);
      if (retcode == 0 && tempColumn != null) {
        // uLogLength is cast to int to fit the interface's int length.
        ulLength = (int)tempColumn.uLogLength;
      }
      return retcode;
    }

    public int GetErrorMessage(ref StringBuilder ErrorMessage) 
    {
      return command.GetErrorMessage(ref ErrorMessage);
    }

    public int GetByte(short uColumn, ref byte Data, ref int iInd) 
    {
      return 0;
    }

    public int GetChar(short uColumn, ref char Data, ref int iInd) 
    {
      return 0;
    }
    
    public int GetString(short uColumn, ref String Data, ref int iInd) {
      int retcode = 0;
      Column tempColumn = null;
      retcode = command.a(uColumn, out tempColumn);
      if (retcode == 0 && tempColumn != null) {
        // The builder's capacity is taken from the column's uLength, and it is filled by the
        // StringBuilder overload of GetString.
        StringBuilder TempData = new StringBuilder((int)tempColumn.uLength);
        retcode = GetString(uColumn, ref TempData, ref iInd);
        // An indicator of -1 leaves Data untouched even when the call succeeded. For example, if
        // retcode is 0 and iInd is -1, the caller's previous string stays in place.
        if (retcode == 0 && iInd != -1) {
          Data = TempData.ToString();
        }
      }
      return retcode;
    }
  }
}
