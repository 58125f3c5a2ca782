/*
 * Writes the rows of a SELECT run through a TIBSQL statement to a TIBOutputXML writer, preparing
 * the statement first if needed.
 */
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.WinUtils;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.DBConsts;
using Elrevia.Vcl.FMTBcd;

using Elrevia.Vcl.IBHeader;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBIntf;
using Elrevia.Vcl.IBSQL;
using Elrevia.Vcl.IBUtils;
using Elrevia.Vcl.IBServices;
using Elrevia.Vcl.IBExternals;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBErrorCodes;
using Elrevia.Vcl.IBXConst;
using Elrevia.Vcl.IBBlob;
using Elrevia.Vcl.IBDatabaseInfo;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBXMLHeader;
using Elrevia.Vcl.IBSQLMonitor;

namespace Elrevia.Vcl.IBSQL
{
    public class Unit
    {
        /// <summary>
        /// The statement must not be open when this is called, which CheckClosed enforces.
        /// Statements that are not selects are prepared but not executed, and nothing is written.
        /// The finally block closes the result and restores the caller's GoToFirstRecordOnExecute
        /// setting even if WriteXML fails.
        /// </summary>
        public static void OutputXML(TIBSQL sqlObject, TIBOutputXML OutputObject)
        {
            bool SaveGoToFirstRecordOnExecute;
            sqlObject.CheckClosed();
            if (sqlObject.Prepared == false)
                sqlObject.Prepare();
            if (sqlObject.SQLType == TIBSQLTypes.SQLSelect)
            {
                // switch off GoToFirstRecordOnExecute so that all the records
                // are left for WriteXML to retrieve
                SaveGoToFirstRecordOnExecute = sqlObject.GoToFirstRecordOnExecute;
                sqlObject.GoToFirstRecordOnExecute = false;
                sqlObject.ExecQuery();
                try
                {
                    OutputObject.WriteXML(sqlObject);
                }
                finally
                {
                    sqlObject.Close();
                    sqlObject.GoToFirstRecordOnExecute = SaveGoToFirstRecordOnExecute;
                }
            }
        }

        public static void InitSqlUnit() { }
    }
}
