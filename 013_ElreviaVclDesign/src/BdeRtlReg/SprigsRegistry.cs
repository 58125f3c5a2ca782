using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Design.CnColEdt;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.FldProp;
using Elrevia.Vcl.Design.StrEdit;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Menus;
namespace Elrevia.Vcl.Design.BdeRtlReg

{
    using SysUtils = Elrevia.Vcl.SysUtils.Unit;
    using Classes = Elrevia.Vcl.Classes.Unit;
    using DsgnIntf = Elrevia.Vcl.Design.DesignIntf.Unit;
    using DsgnDBCsr = Elrevia.Vcl.Design.DsnDBCst.Unit;
    using DBTables = Elrevia.Vcl.DBTables.Unit;

    internal enum TMenuItemID : byte
    {
        miSeparator,
        miRetrieve,
        miSave,
        miSaveAs,
        miAssociate,
        miUnassociate
    }

    /// <summary>
    /// Design-time registration for the BDE components and helpers that build the sprig names shown
    /// for sessions and databases.
    /// </summary>
    public class Unit
    {
        public const string cDefaultSessionSprigName = "<DefaultSession>";
        public const string cImpliedSessionSprigPrefix = "<ImpliedSession>";
        public const string cImpliedDatabaseSprigPrefix = "<ImpliedDatabase>";

        /// <summary>
        /// Registers palette components, then property editors keyed by property type, owning class
        /// and property name, then component editors.
        /// </summary>
        public static void Register()
        {
            // Grouping with TControl keeps these non-visual classes apart from visual controls in
            // the designer's class filtering.
            Classes.GroupDescendentsWith(typeof(TBDEDataSet), typeof(TControl));
            Classes.GroupDescendentsWith(typeof(TDatabase), typeof(TControl));
            Classes.GroupDescendentsWith(typeof(TSession), typeof(TControl));
            Classes.GroupDescendentsWith(typeof(TBatchMove), typeof(TControl));
            Classes.GroupDescendentsWith(typeof(TUpdateSQL), typeof(TControl));
            Classes.RegisterComponents(DsgnDBCsr.srBDE, new TClass[] { typeof(TTable), typeof(TQuery), typeof(TDatabase), typeof(TSession), typeof(TBatchMove) });
            DsgnIntf.RegisterPropertyEditor(typeof(TStrings), typeof(TDatabase), "Params", typeof(TValueListProperty));
            DsgnIntf.RegisterPropertyEditor(typeof(string), typeof(TDatabase), "AliasName", typeof(TAliasNameProperty));
            DsgnIntf.RegisterPropertyEditor(typeof(string), typeof(TDatabase), "DriverName", typeof(TDriverNameProperty));
            DsgnIntf.RegisterPropertyEditor(typeof(string), typeof(TDatabase), "SessionName", typeof(TSessionNameProperty));
            // The TDatabase registration above does not cover data sets, so TDBDataSet needs its
            // own SessionName editor.
            DsgnIntf.RegisterPropertyEditor(typeof(string), typeof(TDBDataSet), "SessionName", typeof(TSessionNameProperty));
            DsgnIntf.RegisterPropertyEditor(typeof(string), typeof(TDBDataSet), "DatabaseName", typeof(TDatabaseNameProperty));
            DsgnIntf.RegisterPropertyEditor(typeof(TDataSetUpdateObject), typeof(TDataSet), "UpdateObject", typeof(TComponentProperty));
            DsgnIntf.RegisterPropertyEditor(typeof(TFileName), typeof(TTable), "TableName", typeof(TTableNameProperty));
            DsgnIntf.RegisterPropertyEditor(typeof(string), typeof(TTable), "IndexName", typeof(TIndexNameProperty));
            DsgnIntf.RegisterPropertyEditor(typeof(string), typeof(TTable), "IndexFieldNames", typeof(TIndexFieldNamesProperty));
            DsgnIntf.RegisterPropertyEditor(typeof(string), typeof(TTable), "MasterFields", typeof(TTableFieldLinkProperty));
            DsgnIntf.RegisterPropertyEditor(typeof(string), typeof(TStoredProc), "StoredProcName", typeof(TProcedureNameProperty));
            DsgnIntf.RegisterPropertyEditor(typeof(TParams), typeof(TQuery), "Params", typeof(TQueryParamsProperty));
            DsgnIntf.RegisterPropertyEditor(typeof(TParams), typeof(TStoredProc), "Params", typeof(TStoredProcParamsProperty));
            DsgnIntf.RegisterPropertyEditor(typeof(TStrings), typeof(TTable), "IndexFiles", typeof(TIndexFilesProperty));
            DsgnIntf.RegisterPropertyEditor(typeof(TCheckConstraints), typeof(TDBDataSet), "Constraints", typeof(TCheckConstraintsProperty));
            DsgnIntf.RegisterComponentEditor(typeof(TDBDataSet), typeof(TDBDataSetEditor));
            DsgnIntf.RegisterComponentEditor(typeof(TTable), typeof(TTableEditor));
            DsgnIntf.RegisterComponentEditor(typeof(TDatabase), typeof(TDatabaseEditor));
            DsgnIntf.RegisterComponentEditor(typeof(TBatchMove), typeof(TBatchMoveEditor));
            DsgnIntf.RegisterComponentEditor(typeof(TQuery), typeof(TQueryEditor));
            DsgnIntf.RegisterComponentEditor(typeof(TStoredProc), typeof(TStoredProcEditor));
            DsgnIntf.RegisterComponentEditor(typeof(TUpdateSQL), typeof(TUpdateSQLEditor));
        }

        /// <summary>
        /// Returns true only when the data set's session is found and that session holds a
        /// connected database of the data set's name; a missing session or database gives false.
        /// </summary>
        internal static bool IsDataSetDatabaseConnected(TDBDataSet DBDataSet)
        {
            bool Result = false;
            TSession S;
            TDatabase D;
            S = DBTables.Sessions.FindSession(DBDataSet.SessionName);
            if (S != null)
            {
                D = S.FindDatabase(DBDataSet.DatabaseName);
                if (D?.Connected == true)
                    Result = true;
            }
            return Result;
        }

        /// <summary>
        /// An empty name or the default session's own name, compared case-insensitively, becomes
        /// cDefaultSessionSprigName; any other name comes back unchanged.
        /// </summary>
        internal static string ConvertDefaultSessionAbbreviation(string S)
        {
            string Result = S;
            if (string.IsNullOrEmpty(Result) || SysUtils.AnsiSameText(Result, DBTables.Session.SessionName))
                Result = cDefaultSessionSprigName;
            return Result;
        }

        /// <summary>
        /// Joins the prefix and name with a dot, so "Orders" gives
        /// "&lt;ImpliedDatabase&gt;.Orders"; an empty name still yields the prefix and dot.
        /// </summary>
        internal static string ConvertToImpliedDatabaseSprig(string S)
        {
            return SysUtils.Format("%s.%s", new object[] { cImpliedDatabaseSprigPrefix, S });
        }

        /// <summary>
        /// Same pattern with the session prefix, so "S1" gives "&lt;ImpliedSession&gt;.S1".
        /// </summary>
        internal static string ConvertToImpliedSessionSprig(string S)
        {
            return SysUtils.Format("%s.%s", new object[] { cImpliedSessionSprigPrefix, S });
        }
    }
}
