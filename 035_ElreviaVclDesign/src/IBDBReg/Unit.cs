/*
 * Registers the InterBase components, their field classes, property editors and component editors
 * with the design environment. It also supplies the helpers those editors use to list tables,
 * fields and procedures from a live database. The static constructor first runs the class
 * constructors of the units this one relies on. Register always puts the data-access components on
 * the InterBase page, then probes the client library and adds the admin service components only
 * when the client reports version 6 or later and the library loads. The name helpers open the
 * database and its internal transaction on demand, read one column per row through a temporary
 * TIBSQL, and commit that internal transaction before returning. GetObjectProperty and
 * GetIndexDefs read a published class-typed property through RTTI and refresh a data set's index
 * definitions.
 */
namespace Elrevia.Vcl.Design.IBDBReg {
    using Elrevia.Delphi;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Forms;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.StdCtrls;
    using Elrevia.Vcl.ExtCtrls;
    using Elrevia.Vcl.Dialogs;
    using Elrevia.Vcl.Grids;
    using System.ComponentModel;
    using System;
    using System.Reflection;
    using Microsoft.Win32;

    public class Unit {
        /// <summary>
        /// Forces the class constructors of the listed units to run, in this order, before any
        /// member of this class is used, so their static state is ready when Register or the
        /// helpers reach into them.
        /// </summary>
        static Unit() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DesignWindows.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DesignEditors.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DesignIntf.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.ColnEdit.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.FldLinks.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.TreeIntf.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.IBSqlEdit.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DSDesign.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.IBUpdateSQLEditor.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.FldProp.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBTable.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBDatabase.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBXConst.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBCustomDataSet.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBQuery.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBSQL.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DbRtlReg.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IB.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBStoredProc.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBUpdateSQL.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBIntf.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBSQLMonitor.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBDatabaseInfo.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBServices.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.IBDatabaseEdit.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.IBTransactionEdit.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBLogDlg.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBExtract.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.IBGeneratorEditor.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.IBServiceEditor.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.IBRestoreEditor.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.IBSecurityEditor.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.IBDCLConst.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBConnectionBroker.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBScript.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBDatabaseINI.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.IBConnectionBrokerEdit.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ExtCtrls.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Grids.Unit).TypeHandle);
            ek();
        }

        /// <summary>
        /// Fills list with the names of the database's tables in name order; includeSystem chooses
        /// whether system relations are listed too.
        /// </summary>
        internal static void GetTableNames(Elrevia.Vcl.IBDatabase.TIBDatabase database, Elrevia.Vcl.Classes.TStrings list, bool includeSystem) {
            // Opens the connection on demand; the cast reaches the Open method of the base
            // connection class.
            if (!database.Connected)
                ((Elrevia.Vcl.Db.TCustomConnection)(database)).Open();
            // The internal transaction is started only when it is not already active, but the
            // finally block below commits it in either case, so it is closed after every call.
            if (!database.InternalTransaction.Active)
                database.InternalTransaction.StartTransaction();
            // The query has no owner, so nothing else frees it; the outer finally does.
            Elrevia.Vcl.IBSQL.TIBSQL query = new Elrevia.Vcl.IBSQL.TIBSQL((System.ComponentModel.Component)null);
            try {
                // With this off, ExecQuery leaves the cursor before the first row, so the first
                // Next in the loop below returns the first row and no row is skipped.
                query.GoToFirstRecordOnExecute = false;
                query.Database = database;
                // Runs on the database's internal transaction, the one started above.
                query.Transaction = database.InternalTransaction;
                // When includeSystem is true every relation is read; otherwise only rows whose
                // RDB$SYSTEM_FLAG is 0 are kept, so a database with user tables CUSTOMER and
                // ORDERS yields exactly those two names.
                if (includeSystem)
                    {
                    query.SQL.Text = "Select RDB$RELATION_NAME from RDB$RELATIONS ORDER BY RDB$RELATION_NAME";
                }
else
                    {
                    // The two literals join with the space before "where", giving one valid
                    // statement.
                    query.SQL.Text = "Select RDB$RELATION_NAME from RDB$RELATIONS " + " where RDB$SYSTEM_FLAG = 0 ORDER BY RDB$RELATION_NAME";
                }
                query.Prepare();
                query.ExecQuery();
                // BeginUpdate batches the list changes, and the finally makes sure EndUpdate runs
                // even when a fetch throws.
                list.BeginUpdate();
                try {
                    // Clearing first makes the result replace whatever the list held; a query with
                    // no rows leaves the list empty.
                    list.Clear();
                    // Stops at Eof or when Next returns null; each name is TrimRight-ed because
                    // the system-table name columns come back blank-padded, so "EMPLOYEE" followed
                    // by padding is added as "EMPLOYEE".
                    while (!query.Eof && ((object)query.Next()
) != null)
                        list.Add(Elrevia.Vcl.SysUtils.Unit.TrimRight(query.Current(
)[0].AsString
));
                } finally {
                    list.EndUpdate();
                }
            } finally {
                // The query is freed before the commit, and the commit runs even when opening,
                // preparing or reading threw.
                query.Free();
                database.InternalTransaction.Commit();
            }
        }

        /// <summary>
        /// Fills list with the names of the table's columns in their order, as GetTableNames reads
        /// the tables (the SQL editor's field list).
        /// </summary>
        internal static void GetFieldNames(Elrevia.Vcl.IBDatabase.TIBDatabase database, string tableName, Elrevia.Vcl.Classes.TStrings list) {
            // ReadNames binds tableName to :NAME; the names come back ordered by column position,
            // not alphabetically.
            ReadNames(database, "Select RDB$FIELD_NAME from RDB$RELATION_FIELDS where RDB$RELATION_NAME = :NAME ORDER BY RDB$FIELD_POSITION", tableName, list);
        }

        /// <summary>
        /// Fills list with the names of the database's stored procedures in name order.
        /// </summary>
        internal static void GetProcedureNames(Elrevia.Vcl.IBDatabase.TIBDatabase database, Elrevia.Vcl.Classes.TStrings list) {
            // Passing null for the name tells ReadNames to bind no parameter, which fits this
            // query because it has none.
            ReadNames(database, "Select RDB$PROCEDURE_NAME from RDB$PROCEDURES ORDER BY RDB$PROCEDURE_NAME", null, list);
        }

        /// <summary>
        /// The SQL editor on the statement, listing the database's tables and the fields of the table
        /// chosen (names quoted from dialect 3 on); true when the statement was changed.
        /// </summary>
        internal static bool EditSQL(Elrevia.Vcl.Classes.TStrings SQL, Elrevia.Vcl.IBDatabase.TIBDatabase database) {
            // The table lambda ignores the schema argument it is given. The quote character passed
            // on is a double quote when the dialect is 3 or higher and empty otherwise. A null
            // database also gives an empty quote.
            return Elrevia.Vcl.Design.IBSqlEdit.Unit.IBEditSQL(SQL, (List, Schema, SystemTables) => GetTableNames(database, List, SystemTables),
                (TableName, List) => GetFieldNames(database, TableName, List), "", database != null && database.SQLDialect >= 3 ? "\"" : "", null);
        }

        /// <summary>
        /// The first column of each row the query gives (its parameter NAME set when name is not
        /// null), read through the internal transaction as GetTableNames does.
        /// </summary>
        internal static void ReadNames(Elrevia.Vcl.IBDatabase.TIBDatabase database, string sql, string name, Elrevia.Vcl.Classes.TStrings list) {
            // Same connect-on-demand and transaction handling as GetTableNames, and the finally
            // block again commits the internal transaction whether or not this call started it.
            if (!database.Connected)
                ((Elrevia.Vcl.Db.TCustomConnection)(database)).Open();
            if (!database.InternalTransaction.Active)
                database.InternalTransaction.StartTransaction();
            Elrevia.Vcl.IBSQL.TIBSQL query = new Elrevia.Vcl.IBSQL.TIBSQL((System.ComponentModel.Component)null);
            try {
                query.GoToFirstRecordOnExecute = false;
                query.Database = database;
                query.Transaction = database.InternalTransaction;
                query.SQL.Text = sql;
                // The statement is prepared before the parameter is set, because ParamByName looks
                // the parameter up in the prepared statement.
                query.Prepare();
                // Only a non-null name is bound. With null, the sql text must have no :NAME
                // parameter left to set.
                if (name != null)
                    query.ParamByName("NAME").AsString = name;
                query.ExecQuery();
                list.BeginUpdate();
                try {
                    list.Clear();
                    // Same row loop as GetTableNames: the first Next returns the first row, and
                    // trailing blanks are trimmed from column 0.
                    while (!query.Eof && query.Next() != null)
                        list.Add(Elrevia.Vcl.SysUtils.Unit.TrimRight(query.Current()[0].AsString));
                } finally {
                    list.EndUpdate();
                }
            } finally {
                query.Free();
                database.InternalTransaction.Commit();
            }
        }

        /// <summary>
        /// Hands each name that fill puts into a new string list to Proc (the name editors' and the
        /// generator editor's value lists).
        /// </summary>
        internal static void EachName(System.Action<Elrevia.Vcl.Classes.TStrings> fill, Elrevia.Vcl.Classes.TGetStrProc Proc) {
            // A temporary list that the finally frees even if fill or Proc throws.
            Elrevia.Vcl.Classes.TStringList list = new Elrevia.Vcl.Classes.TStringList();
            try {
                // Whatever fill adds is passed on in list order, duplicates included; for example,
                // fill adding "A" then "B" leads to Proc("A") followed by Proc("B").
                fill(list);
                for (int i = 0; i < list.Count; i++)
                    Proc(list.get_Strings(i));
            } finally {
                list.Free();
            }
        }

        public static void Register() {
            bool servicesSupported = false;
            // These data-access components go on the InterBase palette page before the client
            // library is probed, so they are registered even when the probe below fails.
            Elrevia.Vcl.Classes.Unit.RegisterComponents("InterBase", TComponentClassOf.Of(typeof(Elrevia.Vcl.IBTable.TIBTable), typeof(Elrevia.Vcl.IBQuery.TIBQuery), typeof(Elrevia.Vcl.IBStoredProc.TIBStoredProc), typeof(Elrevia.Vcl.IBDatabase.TIBDatabase), typeof(Elrevia.Vcl.IBDatabase.TIBTransaction), typeof(Elrevia.Vcl.IBUpdateSQL.TIBUpdateSQL), typeof(Elrevia.Vcl.IBCustomDataSet.TIBDataSet), typeof(Elrevia.Vcl.IBSQL.TIBSQL), typeof(Elrevia.Vcl.IBDatabaseInfo.TIBDatabaseInfo), typeof(Elrevia.Vcl.IBSQLMonitor.TIBSQLMonitor), typeof(Elrevia.Vcl.IBExtract.TIBExtract)));
            // A second call adds more components to the same InterBase page.
            Elrevia.Vcl.Classes.Unit.RegisterComponents("InterBase", TComponentClassOf.Of(typeof(Elrevia.Vcl.IBConnectionBroker.TIBConnectionBroker), typeof(Elrevia.Vcl.IBScript.TIBScript), typeof(Elrevia.Vcl.IBScript.TIBSQLParser), typeof(Elrevia.Vcl.IBDatabaseINI.TIBDatabaseINI)));
            try {
                // The reported client version is compared as a Currency against 6. When this call
                // throws, servicesSupported stays false.
                servicesSupported = Elrevia.Vcl.IBIntf.Unit.GetGDSLibrary().GetIBClientVersion() >= (Elrevia.Delphi.System.Currency)6;
                // The single & evaluates both sides, so TryIBLoad runs even when the version is
                // too low. The admin page is registered only when the library loads and the
                // version check passed.
                if (Elrevia.Vcl.IBIntf.Unit.GetGDSLibrary().TryIBLoad() & servicesSupported)
                    Elrevia.Vcl.Classes.Unit.RegisterComponents("InterBase Admin", TComponentClassOf.Of(typeof(Elrevia.Vcl.IBServices.TIBConfigService), typeof(Elrevia.Vcl.IBServices.TIBBackupService), typeof(Elrevia.Vcl.IBServices.TIBRestoreService), typeof(Elrevia.Vcl.IBServices.TIBValidationService), typeof(Elrevia.Vcl.IBServices.TIBStatisticalService), typeof(Elrevia.Vcl.IBServices.TIBLogService), typeof(Elrevia.Vcl.IBServices.TIBSecurityService), typeof(Elrevia.Vcl.IBServices.TIBServerProperties)));
            }
 catch (System.Exception __exception) {
// Unwraps a non-Exception throw to its original object. The exception is recorded and then
// cleared, so a failed probe ends here and registration continues. If TryIBLoad is the call that
// throws, servicesSupported keeps the true set above, so the service editors below are still
// registered although the admin components were not.
object E = __exception is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)__exception).WrappedException : __exception;
                Elrevia.Delphi.System.Unit.__SetExceptObject(E);
                Elrevia.Delphi.System.Unit.__SetExceptObject(null);
            }
            // Registers the two InterBase field classes by class so they can be found by name, for
            // example when a form that uses them is streamed in.
            Elrevia.Vcl.Classes.Unit.RegisterClasses(TComponentClassOf.Of(typeof(Elrevia.Vcl.IBCustomDataSet.TIBStringField), typeof(Elrevia.Vcl.IBCustomDataSet.TIBBCDField)));
            // Also registers them as field types, which makes them available wherever the
            // registered field classes are offered.
            Elrevia.Vcl.Db.Unit.RegisterFields(new Elrevia.Vcl.Db.TField.FieldClass[] { new TFieldClassOf(typeof(Elrevia.Vcl.IBCustomDataSet.TIBStringField)), new TFieldClassOf(typeof(Elrevia.Vcl.IBCustomDataSet.TIBBCDField)) });
            // The same file-name property editor is used here and for TIBDatabaseINI.FileName
            // further down.
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(Elrevia.Vcl.IBDatabase.TIBDatabase)), "DatabaseName", TIBFileNameProperty.TIBFileNamePropertyClass.cv);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(Elrevia.Vcl.IBStoredProc.TIBStoredProc)), "StoredProcName", TIBStoredProcNameProperty.TIBStoredProcNamePropertyClass.cx);
            // Property editors registered on TStrings or TParams properties take creation
            // delegates, while the string-property ones above take class references.
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.Db.TParams), new TComponentClassOf(typeof(Elrevia.Vcl.IBStoredProc.TIBStoredProc)), "Params", TIBStoredProcParamsProperty.TIBStoredProcParamsPropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(Elrevia.Vcl.IBTable.TIBTable)), "TableName", TIBTableNameProperty.TIBTableNamePropertyClass.cy);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(Elrevia.Vcl.IBTable.TIBTable)), "IndexName", TIBIndexNameProperty.TIBIndexNamePropertyClass.db);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(Elrevia.Vcl.IBTable.TIBTable)), "IndexFieldNames", TIBIndexFieldNamesProperty.TIBIndexFieldNamesPropertyClass.da);
            // MasterFields on TIBTable gets the field-link editor, which edits the master–detail
            // field pairing.
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(Elrevia.Vcl.IBTable.TIBTable)), "MasterFields", TIBTableFieldLinkProperty.TIBTableFieldLinkPropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.Classes.TStrings), new TComponentClassOf(typeof(Elrevia.Vcl.IBQuery.TIBQuery)), "SQL", TIBQuerySQLProperty.TIBQuerySQLPropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.Classes.TStrings), new TComponentClassOf(typeof(Elrevia.Vcl.IBCustomDataSet.TIBDataSet)), "SelectSQL", TIBDatasetSQLProperty.TIBDataSetSQLPropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.Classes.TStrings), new TComponentClassOf(typeof(Elrevia.Vcl.IBSQL.TIBSQL)), "SQL", TIBSQLProperty.TIBSQLPropertyCreate);
            // The generator-field editor is registered for both TIBDataSet and TIBQuery, so it
            // appears on either component's GeneratorField property.
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.IBCustomDataSet.TIBGeneratorField), new TComponentClassOf(typeof(Elrevia.Vcl.IBCustomDataSet.TIBDataSet)), "GeneratorField", TIBGeneratorFieldProperty.TIBGeneratorFieldPropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.IBCustomDataSet.TIBGeneratorField), new TComponentClassOf(typeof(Elrevia.Vcl.IBQuery.TIBQuery)), "GeneratorField", TIBGeneratorFieldProperty.TIBGeneratorFieldPropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBConnectionBroker.TIBConnectionBroker)), TIBConnectionBrokerEditor.TIBConnectionBrokerEditorCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBDatabaseINI.TIBDatabaseINI)), TIBDatabaseINIEditor.TIBDatabaseINIEditorCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), new TComponentClassOf(typeof(Elrevia.Vcl.IBDatabaseINI.TIBDatabaseINI)), "FileName", TIBFileNameProperty.TIBFileNamePropertyClass.cv);
            // Component editors for the database and transaction are registered regardless of the
            // services check.
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBDatabase.TIBDatabase)), TIBDatabaseEditor.TIBDatabaseEditorClass.dc);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBDatabase.TIBTransaction)), TIBTransactionEditor.TIBTransactionEditorClass.dd);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBUpdateSQL.TIBUpdateSQL)), TIBUpdateSQLEditor.TIBUpdateSQLEditorCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBCustomDataSet.TIBDataSet)), TIBDataSetEditor.TIBDataSetEditorCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBQuery.TIBQuery)), TIBQueryEditor.TIBQueryEditorClass.dh);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBStoredProc.TIBStoredProc)), TIBStoredProcEditor.TIBStoredProcEditorClass.di);
            // These editors are tied to servicesSupported alone, not to whether the library
            // loaded.
            if (servicesSupported) {
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBServices.TIBConfigService)), TIBServiceEditor.TIBServiceEditorClass.de);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBServices.TIBBackupService)), TIBServiceEditor.TIBServiceEditorClass.de);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBServices.TIBLogService)), TIBSecurityEditor.TIBSecurityEditorClass.df);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBServices.TIBRestoreService)), TIBSecurityEditor.TIBSecurityEditorClass.df);
                // PageSize is an int property on TIBRestoreService and gets its own editor.
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(int), new TComponentClassOf(typeof(Elrevia.Vcl.IBServices.TIBRestoreService)), "PageSize", TIBPageSizeProperty.TIBPageSizePropertyCreate);
                // Both DataBaseName and BackupFile on the restore service, and BackupFile on the
                // backup service, share the restore-files editor for their TStrings values.
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.Classes.TStrings), new TComponentClassOf(typeof(Elrevia.Vcl.IBServices.TIBRestoreService)), "DataBaseName", TIBRestoreFilesProperty.TIBRestoreFilesPropertyCreate);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.Classes.TStrings), new TComponentClassOf(typeof(Elrevia.Vcl.IBServices.TIBRestoreService)), "BackupFile", TIBRestoreFilesProperty.TIBRestoreFilesPropertyCreate);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.Classes.TStrings), new TComponentClassOf(typeof(Elrevia.Vcl.IBServices.TIBBackupService)), "BackupFile", TIBRestoreFilesProperty.TIBRestoreFilesPropertyCreate);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBServices.TIBSecurityService)), TIBSecurityEditor.TIBSecurityEditorClass.df);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBServices.TIBServerProperties)), TIBSecurityEditor.TIBSecurityEditorClass.df);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBServices.TIBStatisticalService)), TIBServiceEditor.TIBServiceEditorClass.de);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(new TComponentClassOf(typeof(Elrevia.Vcl.IBServices.TIBValidationService)), TIBServiceEditor.TIBServiceEditorClass.de);
            }
        }

        internal static System.MarshalByRefObject GetObjectProperty(System.MarshalByRefObject instance, [System.Runtime.InteropServices.In]
        string propertyName) {
            System.Reflection.MemberInfo propInfo;
            System.MarshalByRefObject result = null;
            // Looks up a published property by name in the instance's own runtime class info, so
            // properties of derived classes are found too.
            propInfo = Elrevia.Vcl.TypInfo.Unit.GetPropInfo(Elrevia.Delphi.System.TObjectHelper.ClassInfo(Elrevia.Delphi.System.TObjectHelper.ClassType(instance)), propertyName);
            // The value is read only when the property exists and is class-typed. A missing
            // property or one of any other kind, such as a string or int, returns null; for
            // example, asking a table for "IndexDefs" yields its index definitions, and asking for
            // "Name" yields null.
            if ((object)propInfo != null
&&  Elrevia.Vcl.TypInfo.Unit.KindOf(Elrevia.Vcl.TypInfo.TPropInfoHelper.PropType(
propInfo)
) == Elrevia.Vcl.TypInfo.TTypeKind.tkClass
)
                result = (System.MarshalByRefObject)Elrevia.Vcl.TypInfo.Unit.GetObjectProp(instance, propInfo);
            // The value is cast to MarshalByRefObject, so a class-typed property whose value is
            // not one throws on that cast rather than reaching this line.
            return result;
        }

        internal static Elrevia.Vcl.Db.TIndexDefs GetIndexDefs(System.MarshalByRefObject component) {
            Elrevia.Vcl.Db.TIndexDefs indexDefs;
            // The component must be a TDataSet; any other object makes this cast throw.
            Elrevia.Vcl.Db.TDataSet dataSet = (Elrevia.Vcl.Db.TDataSet)(component
)
;
            // The object is taken through RTTI, so a data set that has no published IndexDefs
            // property gives null instead of an error.
            indexDefs = (Elrevia.Vcl.Db.TIndexDefs)(GetObjectProperty(dataSet, "IndexDefs")
);
            if ((object)indexDefs != null
) {
                ((Elrevia.Vcl.Db.TDefCollection)(indexDefs
)).Updated = false;
                indexDefs.Update();
            }
            // Null when the data set has no IndexDefs property; callers must check before using
            // it.
            return indexDefs;
        }

        public static void ek() {
        }
    }
}
