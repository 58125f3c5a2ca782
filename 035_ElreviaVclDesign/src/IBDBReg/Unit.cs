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
        /// Runs the static constructors of every unit this one depends on, in this order, so their
        /// initialization has happened before registration code uses them.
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
        /// Fills list with the names of the database's tables in name order, replacing its previous
        /// contents; when includeSystem is false only rows with a system flag of 0 are listed.
        /// </summary>
        internal static void GetTableNames(Elrevia.Vcl.IBDatabase.TIBDatabase database, Elrevia.Vcl.Classes.TStrings list, bool includeSystem) {
            // Opens the connection and starts the internal transaction on demand, so callers may
            // pass a closed database; the connection is left open afterwards.
            if (!database.Connected)
                ((Elrevia.Vcl.Db.TCustomConnection)(database)).Open();
            if (!database.InternalTransaction.Active)
                database.InternalTransaction.StartTransaction();
            Elrevia.Vcl.IBSQL.TIBSQL query = new Elrevia.Vcl.IBSQL.TIBSQL((System.ComponentModel.Component)null);
            try {
                query.GoToFirstRecordOnExecute = false;
                query.Database = database;
                query.Transaction = database.InternalTransaction;
                if (includeSystem)
                    {
                    query.SQL.Text = "Select RDB$RELATION_NAME from RDB$RELATIONS ORDER BY RDB$RELATION_NAME";
                }
else
                    {
                    query.SQL.Text = "Select RDB$RELATION_NAME from RDB$RELATIONS " + " where RDB$SYSTEM_FLAG = 0 ORDER BY RDB$RELATION_NAME";
                }
                query.Prepare();
                query.ExecQuery();
                // BeginUpdate and EndUpdate bracket the refill so observers of the list see one
                // change; the finally keeps the list from being left in update mode if a read
                // fails.
                list.BeginUpdate();
                try {
                    // The list is cleared only after the query has executed, so a failing query
                    // leaves the old contents in place.
                    list.Clear();
                    // GoToFirstRecordOnExecute is false, so the cursor starts before the first row
                    // and each Next moves onto the row read below; a null result from Next ends
                    // the loop as well as Eof.
                    while (!query.Eof && (object)((object)query.Next()
) != null)
                        list.Add(Elrevia.Vcl.SysUtils.Unit.TrimRight(query.Current(
).get_Vars(0).AsString
));
                } finally {
                    list.EndUpdate();
                }
            } finally {
                query.Free();
                // The commit runs even when Prepare or ExecQuery throws, so the internal
                // transaction started or reused above is always ended; if the commit itself throws
                // it replaces the original exception.
                database.InternalTransaction.Commit();
            }
        }

        /// <summary>
        /// Registers palette components, field classes, property editors and component editors with
        /// the designer; the two InterBase calls add to the same palette page.
        /// </summary>
        public static void Register() {
            bool servicesSupported = false;
            Elrevia.Vcl.Classes.Unit.RegisterComponents("InterBase", new Elrevia.Delphi.System.TClass[] {
                    Elrevia.Vcl.IBTable.TIBTable.__MetaclassType, Elrevia.Vcl.IBQuery.TIBQuery.__MetaclassType, Elrevia.Vcl.IBStoredProc.TIBStoredProc.__MetaclassType, Elrevia.Vcl.IBDatabase.TIBDatabase.__MetaclassType, Elrevia.Vcl.IBDatabase.TIBTransaction.__MetaclassType, Elrevia.Vcl.IBUpdateSQL.TIBUpdateSQL.__MetaclassType, Elrevia.Vcl.IBCustomDataSet.TIBDataSet.__MetaclassType, Elrevia.Vcl.IBSQL.TIBSQL.__MetaclassType, Elrevia.Vcl.IBDatabaseInfo.TIBDatabaseInfo.__MetaclassType, Elrevia.Vcl.IBSQLMonitor.TIBSQLMonitor.__MetaclassType, Elrevia.Vcl.IBExtract.TIBExtract.__MetaclassType});
            Elrevia.Vcl.Classes.Unit.RegisterComponents("InterBase", new Elrevia.Delphi.System.TClass[] {Elrevia.Vcl.IBConnectionBroker.TIBConnectionBroker.__MetaclassType, Elrevia.Vcl.IBScript.TIBScript.__MetaclassType, Elrevia.Vcl.IBScript.TIBSQLParser.__MetaclassType, Elrevia.Vcl.IBDatabaseINI.TIBDatabaseINI.__MetaclassType});
            try {
                // A client library reporting a version below 6 leaves the admin palette page and
                // every admin editor unregistered; comparison is made as Currency, so 6.5 also
                // passes.
                servicesSupported = Elrevia.Vcl.IBIntf.Unit.GetGDSLibrary().GetIBClientVersion() >= (Elrevia.Delphi.System.Currency)6;
                // The non-short-circuit & means TryIBLoad runs even when the version check has
                // already failed, so the library load is always attempted here.
                if (Elrevia.Vcl.IBIntf.Unit.GetGDSLibrary().TryIBLoad() & servicesSupported)
                    Elrevia.Vcl.Classes.Unit.RegisterComponents("InterBase Admin", new Elrevia.Delphi.System.TClass[] {
                    Elrevia.Vcl.IBServices.TIBConfigService.__MetaclassType, Elrevia.Vcl.IBServices.TIBBackupService.__MetaclassType, Elrevia.Vcl.IBServices.TIBRestoreService.__MetaclassType, Elrevia.Vcl.IBServices.TIBValidationService.__MetaclassType, Elrevia.Vcl.IBServices.TIBStatisticalService.__MetaclassType, Elrevia.Vcl.IBServices.TIBLogService.__MetaclassType, Elrevia.Vcl.IBServices.TIBSecurityService.__MetaclassType, Elrevia.Vcl.IBServices.TIBServerProperties.__MetaclassType, Elrevia.Vcl.IBServices.TIBLicensingService.__MetaclassType});
            }
 catch (System.Exception __exception) {
// Any failure while probing the client library is swallowed so that the base components registered
// above stay on the palette; servicesSupported keeps whatever value it held when the exception was
// thrown, which is false if the version query itself threw.
object E = __exception is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)__exception).WrappedException : __exception;
                // The exception object is set and then immediately cleared, so nothing is rethrown
                // or shown and no exception stays pending after this handler.
                Elrevia.Delphi.System.Unit.__SetExceptObject(E);
                Elrevia.Delphi.System.Unit.__SetExceptObject(null);
            }
            // The string and BCD field classes are registered both for streaming by class name and
            // as field types, so forms that hold these fields can be loaded and the fields editor
            // offers them.
            Elrevia.Vcl.Classes.Unit.RegisterClasses(new Elrevia.Delphi.System.TClass[] {
                    Elrevia.Vcl.IBCustomDataSet.TIBStringField.__MetaclassType, Elrevia.Vcl.IBCustomDataSet.TIBBCDField.__MetaclassType});
            Elrevia.Vcl.Db.Unit.RegisterFields(new Elrevia.Vcl.Db.TField.TFieldClass[] {
                    Elrevia.Vcl.IBCustomDataSet.TIBStringField.__MetaclassType, Elrevia.Vcl.IBCustomDataSet.TIBBCDField.__MetaclassType});
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.IBDatabase.TIBFileName), Elrevia.Vcl.IBDatabase.TIBDatabase.__MetaclassType, "DatabaseName", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBFileNameProperty.TIBFileNamePropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), Elrevia.Vcl.IBStoredProc.TIBStoredProc.__MetaclassType, "StoredProcName", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBStoredProcNameProperty.TIBStoredProcNamePropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.Db.TParams), Elrevia.Vcl.IBStoredProc.TIBStoredProc.__MetaclassType, "Params", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBStoredProcParamsProperty.TIBStoredProcParamsPropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), Elrevia.Vcl.IBTable.TIBTable.__MetaclassType, "TableName", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBTableNameProperty.TIBTableNamePropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), Elrevia.Vcl.IBTable.TIBTable.__MetaclassType, "IndexName", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBIndexNameProperty.TIBIndexNamePropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), Elrevia.Vcl.IBTable.TIBTable.__MetaclassType, "IndexFieldNames", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBIndexFieldNamesProperty.TIBIndexFieldNamesPropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), Elrevia.Vcl.IBTable.TIBTable.__MetaclassType, "MasterFields", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBTableFieldLinkProperty.TIBTableFieldLinkPropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.Classes.TStrings), Elrevia.Vcl.IBQuery.TIBQuery.__MetaclassType, "SQL", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBQuerySQLProperty.TIBQuerySQLPropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.Classes.TStrings), Elrevia.Vcl.IBCustomDataSet.TIBDataSet.__MetaclassType, "SelectSQL", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBDatasetSQLProperty.TIBDataSetSQLPropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.Classes.TStrings), Elrevia.Vcl.IBSQL.TIBSQL.__MetaclassType, "SQL", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBSQLProperty.TIBSQLPropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.IBCustomDataSet.TIBGeneratorField), Elrevia.Vcl.IBCustomDataSet.TIBDataSet.__MetaclassType, "GeneratorField", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBGeneratorFieldProperty.TIBGeneratorFieldPropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.IBCustomDataSet.TIBGeneratorField), Elrevia.Vcl.IBQuery.TIBQuery.__MetaclassType, "GeneratorField", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBGeneratorFieldProperty.TIBGeneratorFieldPropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBConnectionBroker.TIBConnectionBroker.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBConnectionBrokerEditor.TIBConnectionBrokerEditorCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBDatabaseINI.TIBDatabaseINI.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBDatabaseINIEditor.TIBDatabaseINIEditorCreate);
            // The same file-name editor serves both the database's DatabaseName and the INI
            // component's FileName property.
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), Elrevia.Vcl.IBDatabaseINI.TIBDatabaseINI.__MetaclassType, "FileName", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBFileNameProperty.TIBFileNamePropertyCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBDatabase.TIBDatabase.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBDatabaseEditor.TIBDatabaseEditorCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBDatabase.TIBTransaction.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBTransactionEditor.TIBTransactionEditorCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBUpdateSQL.TIBUpdateSQL.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBUpdateSQLEditor.TIBUpdateSQLEditorCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBCustomDataSet.TIBDataSet.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBDataSetEditor.TIBDataSetEditorCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBQuery.TIBQuery.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBQueryEditor.TIBQueryEditorCreate);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBStoredProc.TIBStoredProc.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBStoredProcEditor.TIBStoredProcEditorCreate);
            // This depends only on the version check, not on TryIBLoad, so the admin editors can
            // be registered even when the admin components were not put on the palette.
            if (servicesSupported) {
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBServices.TIBConfigService.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBServiceEditor.TIBServiceEditorCreate);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBServices.TIBBackupService.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBServiceEditor.TIBServiceEditorCreate);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBServices.TIBLogService.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBSecurityEditor.TIBSecurityEditorCreate);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBServices.TIBRestoreService.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBSecurityEditor.TIBSecurityEditorCreate);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(int), Elrevia.Vcl.IBServices.TIBRestoreService.__MetaclassType, "PageSize", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBPageSizeProperty.TIBPageSizePropertyCreate);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.Classes.TStrings), Elrevia.Vcl.IBServices.TIBRestoreService.__MetaclassType, "DataBaseName", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBRestoreFilesProperty.TIBRestoreFilesPropertyCreate);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.Classes.TStrings), Elrevia.Vcl.IBServices.TIBRestoreService.__MetaclassType, "BackupFile", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBRestoreFilesProperty.TIBRestoreFilesPropertyCreate);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.Classes.TStrings), Elrevia.Vcl.IBServices.TIBBackupService.__MetaclassType, "BackupFile", (Elrevia.Vcl.Design.DesignIntf.TBasePropertyEditor.TPropertyEditorClass)TIBRestoreFilesProperty.TIBRestoreFilesPropertyCreate);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBServices.TIBSecurityService.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBSecurityEditor.TIBSecurityEditorCreate);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBServices.TIBServerProperties.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBSecurityEditor.TIBSecurityEditorCreate);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBServices.TIBStatisticalService.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBServiceEditor.TIBServiceEditorCreate);
                Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor(Elrevia.Vcl.IBServices.TIBValidationService.__MetaclassType, (Elrevia.Vcl.Design.DesignIntf.TBaseComponentEditor.TComponentEditorClass)TIBServiceEditor.TIBServiceEditorCreate);
            }
        }

        /// <summary>
        /// Returns the object held in the named property of instance, or null when there is no such
        /// property or it is not of class kind; it never throws for an unknown name by itself.
        /// </summary>
        internal static System.MarshalByRefObject GetObjectProperty(System.MarshalByRefObject instance, [System.Runtime.InteropServices.In]
        string propertyName) {
            System.Reflection.MemberInfo propInfo;
            System.MarshalByRefObject result = null;
            propInfo = Elrevia.Vcl.TypInfo.Unit.GetPropInfo(Elrevia.Delphi.System.TObjectHelper.ClassInfo(Elrevia.Delphi.System.Unit.ClassType(instance)), propertyName);
            if ((object)((object)propInfo) != null
&&  Elrevia.Vcl.TypInfo.TTypeInfoHelper.TypeKind(Elrevia.Vcl.TypInfo.TPropInfoHelper.TypeInfo(
propInfo)
) == Elrevia.Vcl.TypInfo.TTypeKind.tkClass
)
                result = (System.MarshalByRefObject)(object)Elrevia.Vcl.TypInfo.Unit.GetOrdProp(instance, propInfo);
            return result;
        }

        /// <summary>
        /// Casts component to a dataset, so a component that is not one throws an invalid cast;
        /// returns null when the dataset has no IndexDefs property.
        /// </summary>
        internal static Elrevia.Vcl.Db.TIndexDefs GetIndexDefs(System.MarshalByRefObject component) {
            Elrevia.Vcl.Db.TIndexDefs indexDefs;
            Elrevia.Vcl.Db.TDataSet dataSet = (Elrevia.Vcl.Db.TDataSet)(component
)
;
            indexDefs = (Elrevia.Vcl.Db.TIndexDefs)(GetObjectProperty(dataSet, "IndexDefs")
);
            if ((object)((object)indexDefs) != null
) {
                ((Elrevia.Vcl.Db.TDefCollection)(indexDefs
)).Updated = false;
                indexDefs.Update();
            }
            return indexDefs;
        }

        public static void ek() {
        }
    }
}
