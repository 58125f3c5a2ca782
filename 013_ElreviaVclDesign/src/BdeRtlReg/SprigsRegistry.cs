/*
 * Registers the BDE data-access components with the design environment and supplies helpers that
 * build display names for sessions and databases. Register first puts the BDE classes in the same
 * group as TControl, then places five of them on a palette page, and then attaches property
 * editors and component editors. IsDataSetDatabaseConnected resolves a dataset's session and
 * database by name through the global session list. The Convert helpers turn session and database
 * names into labels that start with the prefixes declared in Unit.
 */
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

    /// <summary>
    /// The values are stored as bytes, running from miSeparator = 0 through miUnassociate = 5.
    /// </summary>
    internal enum TMenuItemID : byte
    {
        miSeparator,
        miRetrieve,
        miSave,
        miSaveAs,
        miAssociate,
        miUnassociate
    }

    public class Unit
    {
        /// <summary>
        /// ConvertDefaultSessionAbbreviation returns this label when the name it is given is empty
        /// or names the default session.
        /// </summary>
        public const string cDefaultSessionSprigName = "<DefaultSession>";
        /// <summary>
        /// The Convert helpers join this prefix and the next one to a name with a dot; for example,
        /// "Main" becomes "&lt;ImpliedSession&gt;.Main".
        /// </summary>
        public const string cImpliedSessionSprigPrefix = "<ImpliedSession>";
        public const string cImpliedDatabaseSprigPrefix = "<ImpliedDatabase>";

        /// <summary>
        /// Grouping runs before palette registration. Each property editor is matched by three
        /// things together: the property type, the component class that owns the property, and the
        /// property name.
        /// </summary>
        public static void Register()
        {
            // Each of these five classes and their descendants joins the group of TControl.
            Classes.GroupDescendentsWith(new TComponentClassOf(typeof(TBDEDataSet)), new TComponentClassOf(typeof(TControl)));
            Classes.GroupDescendentsWith(new TComponentClassOf(typeof(TDatabase)), new TComponentClassOf(typeof(TControl)));
            Classes.GroupDescendentsWith(new TComponentClassOf(typeof(TSession)), new TComponentClassOf(typeof(TControl)));
            Classes.GroupDescendentsWith(new TComponentClassOf(typeof(TBatchMove)), new TComponentClassOf(typeof(TControl)));
            Classes.GroupDescendentsWith(new TComponentClassOf(typeof(TUpdateSQL)), new TComponentClassOf(typeof(TControl)));
            // Only TTable, TQuery, TDatabase, TSession and TBatchMove go onto the palette page
            // named by srBDE.
            Classes.RegisterComponents(DsgnDBCsr.srBDE, TComponentClassOf.Of(typeof(TTable), typeof(TQuery), typeof(TDatabase), typeof(TSession), typeof(TBatchMove)));
            DsgnIntf.RegisterPropertyEditor(typeof(TStrings), new TComponentClassOf(typeof(TDatabase)), "Params", TValueListProperty.ValueListPropertyClassRef.ClassValue);
            DsgnIntf.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(TDatabase)), "AliasName", TAliasNameProperty.MetaTAliasNameProperty.co);
            DsgnIntf.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(TDatabase)), "DriverName", TDriverNameProperty.MetaTDriverNameProperty.cp);
            // The same SessionName editor is registered here for TDatabase and on the next line
            // for TDBDataSet.
            DsgnIntf.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(TDatabase)), "SessionName", TSessionNameProperty.MetaTSessionNameProperty.cq);
            DsgnIntf.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(TDBDataSet)), "SessionName", TSessionNameProperty.MetaTSessionNameProperty.cq);
            DsgnIntf.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(TDBDataSet)), "DatabaseName", TDatabaseNameProperty.MetaTDatabaseNameProperty.cr);
            // The UpdateObject rule applies to any TDataSet, not just to the BDE descendants.
            DsgnIntf.RegisterPropertyEditor(typeof(TDataSetUpdateObject), new TComponentClassOf(typeof(TDataSet)), "UpdateObject", TComponentProperty.__ncc4651bb5b82fe1977a8be62.__nb235c1e93c71e7796b98d39c);
            DsgnIntf.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(TTable)), "TableName", TTableNameProperty.MetaTTableNameProperty.cs);
            DsgnIntf.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(TTable)), "IndexName", TIndexNameProperty.__n19d08590bd0a9dd8f247098f.__nb235c1e93c71e7796b98d39c);
            DsgnIntf.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(TTable)), "IndexFieldNames", TIndexFieldNamesProperty.__n73d84f20d76440dedcf08f3a.__nb235c1e93c71e7796b98d39c);
            DsgnIntf.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(TTable)), "MasterFields", TTableFieldLinkProperty.MetaTTableFieldLinkProperty.cg);
            DsgnIntf.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(TStoredProc)), "StoredProcName", TProcedureNameProperty.MetaTProcedureNameProperty.ct);
            DsgnIntf.RegisterPropertyEditor(typeof(TParams), new TComponentClassOf(typeof(TQuery)), "Params", TQueryParamsProperty.MetaTQueryParamsProperty.cu);
            DsgnIntf.RegisterPropertyEditor(typeof(TParams), new TComponentClassOf(typeof(TStoredProc)), "Params", TStoredProcParamsProperty.MetaTStoredProcParamsProperty.cv);
            DsgnIntf.RegisterPropertyEditor(typeof(TStrings), new TComponentClassOf(typeof(TTable)), "IndexFiles", TIndexFilesProperty.MetaTIndexFilesProperty.cw);
            DsgnIntf.RegisterPropertyEditor(typeof(TCheckConstraints), new TComponentClassOf(typeof(TDBDataSet)), "Constraints", TCheckConstraintsProperty.CheckConstraintsPropertyClassRef.ClassValue);
            // Component editors are registered per class, from TDBDataSet through TUpdateSQL.
            DsgnIntf.RegisterComponentEditor(new TComponentClassOf(typeof(TDBDataSet)), TDBDataSetEditor.MetaTDBDataSetEditor.cx);
            DsgnIntf.RegisterComponentEditor(new TComponentClassOf(typeof(TTable)), TTableEditor.MetaTTableEditor.cz);
            DsgnIntf.RegisterComponentEditor(new TComponentClassOf(typeof(TDatabase)), TDatabaseEditor.MetaTDatabaseEditor.da);
            DsgnIntf.RegisterComponentEditor(new TComponentClassOf(typeof(TBatchMove)), TBatchMoveEditor.MetaTBatchMoveEditor.db);
            DsgnIntf.RegisterComponentEditor(new TComponentClassOf(typeof(TQuery)), TQueryEditor.MetaTQueryEditor.dc);
            DsgnIntf.RegisterComponentEditor(new TComponentClassOf(typeof(TStoredProc)), TStoredProcEditor.MetaTStoredProcEditor.dd);
            DsgnIntf.RegisterComponentEditor(new TComponentClassOf(typeof(TUpdateSQL)), TUpdateSQLEditor.MetaTUpdateSQLEditor.de);
        }

        /// <summary>
        /// Returns true only when the dataset's SessionName finds a session, that session's
        /// FindDatabase finds its DatabaseName, and that database is Connected.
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
                // When FindDatabase returns null, D?.Connected is null, which is not equal to
                // true, so Result stays false.
                if (D?.Connected == true)
                    Result = true;
            }
            return Result;
        }

        /// <summary>
        /// Compares the name with SameText, which ignores case. An empty name, a null name, or the
        /// global Session's own name all become "&lt;DefaultSession&gt;", and any other name is
        /// returned unchanged.
        /// </summary>
        internal static string ConvertDefaultSessionAbbreviation(string S)
        {
            string Result = S;
            if (string.IsNullOrEmpty(Result) || SysUtils.SameText(Result, DBTables.Session.get_SessionName()))
                Result = cDefaultSessionSprigName;
            return Result;
        }

        internal static string ConvertToImpliedDatabaseSprig(string S)
        {
            // Formats "%s.%s" with the prefix first; for example, "DBDEMOS" becomes
            // "<ImpliedDatabase>.DBDEMOS".
            return SysUtils.Format("%s.%s", new object[] { cImpliedDatabaseSprigPrefix, S });
        }

        internal static string ConvertToImpliedSessionSprig(string S)
        {
            // Uses the same format as the database version but with the session prefix, so "S1"
            // becomes "<ImpliedSession>.S1".
            return SysUtils.Format("%s.%s", new object[] { cImpliedSessionSprigPrefix, S });
        }
    }
}
