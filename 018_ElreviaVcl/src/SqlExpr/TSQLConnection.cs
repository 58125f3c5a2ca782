/*
 * Wraps a native database driver library as a connection component: it reads driver and connection
 * settings from INI registry files, loads the driver library, opens a native connection, and
 * releases everything again in reverse order. DoConnect runs CheckLoginParams, LoadSQLDll,
 * GetLoginParams, SetConnectionParams and ConnectionOptions in that order. DoDisconnect releases
 * metadata, the connection, the driver and the library module. Statements, schema lookups and
 * transactions all go through the native handle held in sqlConnection, and any nonzero status is
 * turned into an exception by Check and SQLError. Clones share the settings of a root connection
 * and take over its trace monitors, so one logical connection can spread statements across several
 * native connections.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBXpress;
using Elrevia.Vcl.IniFiles;

namespace Elrevia.Vcl.SqlExpr
{
    public partial class TSQLConnection : TCustomConnection
    {
        /// <summary>
        /// Bit flags tested against the component state by InState; one marks streaming in progress
        /// and the other marks design-time use.
        /// </summary>
        private const int ComponentStateLoading = 1;
        private const int ComponentStateDesigning = 16;

        /// <summary>
        /// Counter compared with maxStmtsPerConn in GetConnectionForStatement, which also resets it
        /// to zero each time it chooses a connection.
        /// </summary>
        internal uint activeStatements;
        internal bool autoClone;
        /// <summary>
        /// Root connection that a clone copies its settings from; CloneConnection always points
        /// this at a non-clone, so clones never chain.
        /// </summary>
        internal TSQLConnection cloneParent;
        internal TConnectionState connectionState;
        internal string connectionName;
        internal string connectionRegistryFile;
        internal string driverName;
        internal string driverRegistryFile;
        internal string getDriverFunc;
        /// <summary>
        /// Nesting depth of open transactions: StartTransaction increments it, Commit and Rollback
        /// decrement it, and DoDisconnect zeroes it. InTransaction is true while it is above zero.
        /// </summary>
        internal int transactionCount;
        internal bool isClone;
        /// <summary>
        /// Native connection handle; IntPtr.Zero means not connected, and CheckActive,
        /// CheckInactive and GetConnected all test it.
        /// </summary>
        internal IntPtr sqlConnection;
        internal bool keepConnection;
        internal string lastError;
        internal string libraryName;
        internal bool loadParamsOnConnect;
        /// <summary>
        /// Trace monitors registered through RegisterTraceMonitor; they are reactivated on connect,
        /// moved to clones, and detached when the connection is disposed.
        /// </summary>
        internal TList monitorList;
        internal TSQLConnectionLoginEvent onLogin;
        internal TStrings connectionParams;
        /// <summary>
        /// Guard for LoadParamsFromIniFile; while true, further loads are skipped until a name
        /// change or DoDisconnect clears it.
        /// </summary>
        internal bool paramsLoaded;
        /// <summary>
        /// Read from the driver after connect; zero means no per-connection statement limit, so
        /// GetConnectionForStatement never clones in that case.
        /// </summary>
        internal uint maxStmtsPerConn;
        internal string quoteChar;
        internal int clientCount;
        internal int sqlDllHandle;
        internal IntPtr sqlDriver;
        internal bool sqlHourGlass;
        internal IntPtr metaData;
        /// <summary>
        /// Filled by ConnectionOptions from the driver metadata as a 4-byte boolean; nonzero lets
        /// StartTransaction nest transactions.
        /// </summary>
        internal Elrevia.Delphi.System.LongBool multipleTransactionsSupported;
        internal TTableScopes tableScope;
        internal TSQLCallbackEvent traceCallbackEvent;
        internal int traceClientInfo;
        internal Elrevia.Delphi.System.LongBool transactionsSupported;
        internal string vendorLib;
        internal TTransIsolationLevel transIsolationLevel;

        private static string LoadResourceString(string key)
        {
            return Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.SqlConst.Unit), key);
        }

        private static bool SameString(string first, string second)
        {
            return string.CompareOrdinal(first ?? "", second ?? "") == 0;
        }

        /// <summary>
        /// Returns true if any bit of the given mask is set in the component state, so passing one
        /// flag tests just that flag.
        /// </summary>
        private bool InState(int state)
        {
            return ((int)TComponentHelper.get_ComponentState(this) & state) != 0;
        }

        /// <summary>
        /// Raises the closed-database error when no native handle exists; used before operations
        /// that need a live connection.
        /// </summary>
        internal void CheckActive()
        {
            if (this.sqlConnection == IntPtr.Zero)
                Elrevia.Vcl.Db.Unit.DatabaseError(LoadResourceString("Elrevia.Vcl.SqlConst:SDatabaseClosed"), this);
        }

        /// <summary>
        /// Property setters call this before changing settings. At design time an open connection
        /// is quietly closed, but at run time changing settings while connected raises an error.
        /// </summary>
        internal void CheckInactive()
        {
            if (this.sqlConnection != IntPtr.Zero)
            {
                if (this.InState(ComponentStateDesigning))
                    base.Close();
                else
                    Elrevia.Vcl.Db.Unit.DatabaseError(LoadResourceString("Elrevia.Vcl.SqlConst:SDatabaseOpen"), this);
            }
        }

        /// <summary>
        /// Validates everything DoConnect needs, in order: the driver name, library name, vendor
        /// library and database. When LoadParamsOnConnect is set, each value is first refreshed
        /// from the INI files, so stale component values are replaced. Any missing value raises an
        /// error before the library is loaded. After that, each registered monitor has
        /// SetStreamedActive applied.
        /// </summary>
        internal void CheckLoginParams()
        {
            if (this.loadParamsOnConnect)
            {
                // Loads the connection's section from the connection registry file into Params;
                // this does nothing if parameters were already loaded.
                this.LoadParamsFromIniFile("");
                this.driverName = Unit.GetIniToken(this.connectionName, "DriverName", this.ConnectionRegistryFile);
            }

            if (string.IsNullOrEmpty(this.driverName))
                Elrevia.Vcl.Db.Unit.DatabaseError(LoadResourceString("Elrevia.Vcl.SqlConst:SMissingDriverName"), null);

            if (this.LoadParamsOnConnect)
                this.libraryName = Elrevia.Vcl.SysUtils.Unit.Trim(Unit.GetIniToken(this.driverName, "LibraryName", Unit.GetDriverRegistryFile(this.InState(ComponentStateDesigning))));

            if (string.IsNullOrEmpty(this.libraryName))
                Elrevia.Vcl.Db.Unit.DatabaseError(LoadResourceString("Elrevia.Vcl.SqlConst:SMissingDLLName"), this);

            if (this.LoadParamsOnConnect)
                this.vendorLib = Elrevia.Vcl.SysUtils.Unit.Trim(Unit.GetIniToken(this.driverName, "VendorLib", Unit.GetDriverRegistryFile(false)));

            if (string.IsNullOrEmpty(this.vendorLib))
                Elrevia.Vcl.Db.Unit.DatabaseError(LoadResourceString("Elrevia.Vcl.SqlConst:SMissingDLLName"), this);

            if (this.LoadParamsOnConnect)
                this.getDriverFunc = Elrevia.Vcl.SysUtils.Unit.Trim(Unit.GetIniToken(this.driverName, "GetDriverFunc", Unit.GetDriverRegistryFile(false)));

            // A blank Database entry raises one of two messages: the missing-name message when no
            // ConnectionName is set, because the INI lookup had nothing to read, and the
            // missing-database message otherwise.
            if (string.IsNullOrEmpty(this.Params.get_Values("Database")))
            {
                if (string.IsNullOrEmpty(this.connectionName))
                    Elrevia.Vcl.Db.Unit.DatabaseError(LoadResourceString("Elrevia.Vcl.SqlConst:SConnectionNameMissing"), null);
                else
                    Elrevia.Vcl.Db.Unit.DatabaseError(LoadResourceString("Elrevia.Vcl.SqlConst:SMissingDataBaseName"), null);
            }

            int count = this.monitorList.Count;

            for (int index = 0; index < count; index++)
                (this.monitorList.get_Items(index) as TSQLMonitor).SetStreamedActive();
        }

        /// <summary>
        /// Detaches every monitor. A clone hands each monitor back to its root through
        /// SwitchConnection, while a root deactivates it and clears its connection. The loop always
        /// reads entry 0 and runs count times, so it depends on those calls taking the monitor out
        /// of monitorList.
        /// </summary>
        internal void ReleaseMonitors()
        {
            int count = this.monitorList.Count;

            for (int remaining = count; remaining > 0; remaining--)
            {
                if (this.isClone)
                    (this.monitorList.get_Items(0) as TSQLMonitor).SwitchConnection(this.cloneParent);
                else
                {
                    (this.monitorList.get_Items(0) as TSQLMonitor).SetActive(false);
                    (this.monitorList.get_Items(0) as TSQLMonitor).SQLConnection = null;
                }
            }
        }

        /// <summary>
        /// Disposes a schema dataset and any cloned connection it holds. KeepConnection is forced
        /// to true while the dataset is freed and then restored, so unregistering the dataset does
        /// not close this connection.
        /// </summary>
        internal void FreeSchemaTable(TCustomSQLDataSet dataSet)
        {
            object clonedConnection = dataSet.FClonedConnection;
            dataSet.FClonedConnection = null;
            Elrevia.Delphi.System.TObjectHelper.Free(clonedConnection);
            bool saveKeepConnection = this.keepConnection;
            this.keepConnection = true;

            if (dataSet != null)
                dataSet.Free();

            this.keepConnection = saveKeepConnection;
        }

        /// <summary>
        /// Picks the connection a new direct statement runs on. A clone is created only when a
        /// limit exists, that limit has been reached, no transaction is open and AutoClone is on.
        /// Example: maxStmtsPerConn 1, activeStatements 1, transactionCount 0 and AutoClone true
        /// give a fresh clone; the same values with one open transaction give this connection.
        /// </summary>
        internal TSQLConnection GetConnectionForStatement()
        {
            TSQLConnection connection;

            if (this.maxStmtsPerConn > 0u && this.activeStatements >= this.maxStmtsPerConn && this.transactionCount <= 0 && this.AutoClone)
                connection = this.CloneConnection();
            else
                connection = this;

            this.activeStatements = 0U;
            return connection;
        }

        internal string GetConnectionName()
        {
            return this.connectionName;
        }

        /// <summary>
        /// Looks up the driver registry file path on first use and caches it; an empty cached value
        /// triggers the lookup again.
        /// </summary>
        internal string GetDriverRegistryFile()
        {
            if (string.IsNullOrEmpty(this.driverRegistryFile))
                this.driverRegistryFile = Unit.GetDriverRegistryFile(this.InState(ComponentStateDesigning));

            return this.driverRegistryFile;
        }

        /// <summary>
        /// Parses the LocaleCode parameter as hexadecimal by prefixing the hex display prefix
        /// before StrToInt. Example: "0409" reads as 1033. A blank value gives 0, and a non-hex
        /// value makes StrToInt raise.
        /// </summary>
        internal int GetLocaleCode()
        {
            int code;

            if (!string.IsNullOrEmpty(this.connectionParams.get_Values("LocaleCode")))
                code = Elrevia.Vcl.SysUtils.Unit.StrToInt(Elrevia.Vcl.SysUtils.Unit.HexDisplayPrefix + this.connectionParams.get_Values("LocaleCode"));
            else
                code = 0;

            return code;
        }

        internal bool GetInTransaction()
        {
            return this.transactionCount > 0;
        }

        /// <summary>
        /// Falls back to the driver INI file only while LoadParamsOnConnect is set or the component
        /// is streaming; otherwise a blank stored name is returned as is.
        /// </summary>
        internal string GetLibraryName()
        {
            string name = this.libraryName;

            if (string.IsNullOrEmpty(name))
            {
                if (this.loadParamsOnConnect || this.InState(ComponentStateLoading))
                    name = Elrevia.Vcl.SysUtils.Unit.Trim(Unit.GetIniToken(this.driverName, "LibraryName", this.DriverRegistryFile));
            }

            return name;
        }

        /// <summary>
        /// Rebuilds loginParams from Params, keeping only PASSWORD, USER_NAME and Database.
        /// Database is trimmed, and lines already present in the list are skipped. If LoginPrompt
        /// is on, Login may then replace the user name and password.
        /// </summary>
        internal void GetLoginParams(TStrings loginParams)
        {
            loginParams.BeginUpdate();

            try
            {
                loginParams.Clear();
                int count = this.connectionParams.Count;

                for (int index = 0; index < count; index++)
                {
                    if (loginParams.IndexOf(this.connectionParams.get_Strings(index)) <= -1)
                    {
                        string name = this.connectionParams.get_Names(index);

                        if (Elrevia.Vcl.SysUtils.Unit.SameText(name, "PASSWORD"))
                            loginParams.Add(Elrevia.Vcl.SysUtils.Unit.Format("%s=%s", new object[] { "PASSWORD", this.connectionParams.get_Values("PASSWORD") }));
                        else if (Elrevia.Vcl.SysUtils.Unit.SameText(name, "USER_NAME"))
                            loginParams.Add(Elrevia.Vcl.SysUtils.Unit.Format("%s=%s", new object[] { "USER_NAME", this.connectionParams.get_Values("USER_NAME") }));
                        else if (Elrevia.Vcl.SysUtils.Unit.SameText(name, "Database"))
                            loginParams.Add(Elrevia.Vcl.SysUtils.Unit.Format("%s=%s", new object[] { "Database", Elrevia.Vcl.SysUtils.Unit.Trim(this.connectionParams.get_Values("Database")) }));
                    }
                }
            }
            finally
            {
                loginParams.EndUpdate();
            }

            // Login runs after EndUpdate, so the handler or dialog sees the complete list.
            if (this.LoginPrompt)
                this.Login(loginParams);
        }

        /// <summary>
        /// Asks the metadata object for the identifier quote character using a one-character
        /// buffer. It stores and returns an empty string when the driver reports failure or returns
        /// NUL. Execute uses the result when rewriting parameter markers.
        /// </summary>
        internal string GetQuoteChar()
        {
            this.quoteChar = "";
            short length = 1;
            char quote = '\0';
            ushort status = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_GetOption(this.metaData, TSQLMetaDataOption.eMetaObjectQuoteChar, ref quote, length, out length);

            if (quote != '\0' && status == 0)
                this.quoteChar = quote.ToString();

            return this.quoteChar;
        }

        /// <summary>
        /// Same fallback rule as GetLibraryName, reading the VendorLib key of the driver section.
        /// </summary>
        internal string GetVendorLib()
        {
            string name = this.vendorLib;

            if (string.IsNullOrEmpty(name))
            {
                if (this.loadParamsOnConnect || this.InState(ComponentStateLoading))
                    name = Elrevia.Vcl.SysUtils.Unit.Trim(Unit.GetIniToken(this.driverName, "VendorLib", this.DriverRegistryFile));
            }

            return name;
        }

        /// <summary>
        /// An OnLogin handler, if set, fills loginParams itself and no dialog is shown. Otherwise
        /// the global login dialog runs when one is installed, with the cursor restored before it
        /// and set back to the busy value after it. Cancelling raises the login error, and accepted
        /// values overwrite USER_NAME and PASSWORD. With neither a handler nor a dialog, the list
        /// is left unchanged.
        /// </summary>
        internal void Login(TStrings loginParams)
        {
            if (this.onLogin != null)
            {
                this.onLogin(this, loginParams);
            }
            else
            {
                string userName = loginParams.get_Values("USER_NAME");
                // The dialog starts with no password, so PASSWORD is always taken from what the
                // user enters.
                string password = null;

                if (Elrevia.Vcl.Db.Unit.LoginDialogExProc != null)
                {
                    this.SetCursor(0);

                    if (!Elrevia.Vcl.Db.Unit.LoginDialogExProc(this.ConnectionName, ref userName, ref password, false))
                        Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(LoadResourceString("Elrevia.Vcl.SqlConst:SLoginError"), new object[1] { this.ConnectionName }, null);

                    this.SetCursor(-11);
                    loginParams.set_Values("USER_NAME", userName);
                    loginParams.set_Values("PASSWORD", password);
                }
            }
        }

        internal TCustomSQLDataSet OpenSchemaTable(TSchemaType schemaType, string info, string qualifier = "", string package = "")
        {
            return this.OpenSchemaTable(schemaType, info, qualifier, package, "");
        }

        /// <summary>
        /// Opens a metadata dataset of the given kind on this connection. Any exception while
        /// opening is swallowed: the dataset is freed and null is returned, so callers must check
        /// for null.
        /// </summary>
        internal TCustomSQLDataSet OpenSchemaTable(TSchemaType schemaType, string info, string qualifier = "", string package = "", string schemaName = "")
        {
            // The flag value used here opens the connection when needed without closing it first.
            this.CheckConnection(EConnectFlag.eConnect);
            TCustomSQLDataSet dataSet = new TCustomSQLDataSet(null);

            try
            {
                dataSet.SetConnection(this);
                dataSet.SetSchemaInfo(schemaType, info, qualifier, package);
                dataSet.SchemaName = schemaName;
                dataSet.Active = true;
            }
            catch (Exception)
            {
                this.FreeSchemaTable(dataSet);
                dataSet = null;
            }

            return dataSet;
        }

        internal void RegisterTraceMonitor(object client)
        {
            this.monitorList.Add(client);
        }

        /// <summary>
        /// Passing true installs the stored trace callback and client info on the native connection
        /// and tells the resource manager; nothing happens unless both are set. Passing false
        /// clears them, but only while a native handle exists.
        /// </summary>
        internal void RegisterTraceCallback(bool value)
        {
            if (value)
            {
                if (this.traceCallbackEvent == null || this.traceClientInfo == 0)
                    return;

                this.Check(Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, TSQLConnectionOption.eConnCallBack, this.traceCallbackEvent));
                Unit.SQLResourceMgr.AddCallback(this.sqlConnection, this.traceCallbackEvent);
                this.Check(Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, TSQLConnectionOption.eConnCallBackInfo, this.traceClientInfo));
            }
            else
            {
                if (this.sqlConnection == IntPtr.Zero)
                    return;

                this.Check(Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, TSQLConnectionOption.eConnCallBack, 0));
                Unit.SQLResourceMgr.RemoveCallback(this.sqlConnection);
                this.Check(Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, TSQLConnectionOption.eConnCallBackInfo, 0));
            }
        }

        /// <summary>
        /// Sends 1 only when the trimmed parameter equals TRUE in any letter case, and 0 for any
        /// other non-blank text. Example: "yes" gives 0. A blank or missing parameter sends
        /// nothing, which leaves the driver default.
        /// </summary>
        internal void SetBoolOption(string name, TSQLConnectionOption option)
        {
            if (string.IsNullOrEmpty(this.connectionParams.get_Values(name)))
                return;

            if (Elrevia.Vcl.SysUtils.Unit.UpperCase(Elrevia.Vcl.SysUtils.Unit.Trim(this.connectionParams.get_Values(name))) == "TRUE")
                Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, option, 1);
            else
                Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, option, 0);
        }

        /// <summary>
        /// Pushes each recognised Params entry to the driver before connect; blank entries are
        /// skipped. Return codes from these SetOption calls are not checked, so an option the
        /// driver rejects does not stop the connect.
        /// </summary>
        internal void SetConnectionParams()
        {
            if (!string.IsNullOrEmpty(this.connectionParams.get_Values("HostName")))
                Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, TSQLConnectionOption.eConnHostName, Elrevia.Vcl.SysUtils.Unit.Trim(this.connectionParams.get_Values("HostName")));

            if (!string.IsNullOrEmpty(this.connectionParams.get_Values("RoleName")))
                Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, TSQLConnectionOption.eConnRoleName, Elrevia.Vcl.SysUtils.Unit.Trim(this.connectionParams.get_Values("RoleName")));

            this.SetBoolOption("WaitOnLocks", TSQLConnectionOption.eConnWaitOnLocks);
            this.SetBoolOption("CommitRetain", TSQLConnectionOption.eConnCommitRetain);
            this.SetBoolOption("AutoCommit", TSQLConnectionOption.eConnAutoCommit);
            this.SetBoolOption("BlockingMode", TSQLConnectionOption.eConnBlockingMode);
            TTransIsolationLevel isolationLevel;
            string serverCharSet = Elrevia.Vcl.SysUtils.Unit.Trim(this.connectionParams.get_Values("ServerCharSet"));

            if (!string.IsNullOrEmpty(serverCharSet))
                Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, TSQLConnectionOption.eConnServerCharSet, serverCharSet);

            string connectionString = Elrevia.Vcl.SysUtils.Unit.Trim(this.connectionParams.get_Values("ConnectionString"));

            if (!string.IsNullOrEmpty(connectionString))
                Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, TSQLConnectionOption.eConnConnectionString, connectionString);

            // The field always ends up with a level, read committed by default, even when nothing
            // is sent to the driver.
            this.transIsolationLevel = TTransIsolationLevel.xilREADCOMMITTED;
            // The isolation key is built from the driver name. Example: driver X reads "X
            // TransIsolation". Its value is matched in lower case, so "RepeatableRead" selects
            // repeatable read, and any unknown text falls back to read committed.
            string isolationKey = Elrevia.Vcl.SysUtils.Unit.Format("%s TransIsolation", new object[] { this.DriverName });

            if (!string.IsNullOrEmpty(this.connectionParams.get_Values(isolationKey)))
            {
                if (Elrevia.Vcl.SysUtils.Unit.LowerCase(this.connectionParams.get_Values(isolationKey)) == "repeatableread")
                    isolationLevel = TTransIsolationLevel.xilREPEATABLEREAD;
                else if (Elrevia.Vcl.SysUtils.Unit.LowerCase(this.connectionParams.get_Values(isolationKey)) == "dirtyread")
                    isolationLevel = TTransIsolationLevel.xilDIRTYREAD;
                else
                    isolationLevel = TTransIsolationLevel.xilREADCOMMITTED;

                this.transIsolationLevel = isolationLevel;
                Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, TSQLConnectionOption.eConnTxnIsoLevel, (int)isolationLevel);
            }

            // SqlDialect and Connection Timeout go through StrToInt, so non-numeric text raises
            // during connect.
            if (!string.IsNullOrEmpty(this.connectionParams.get_Values("SqlDialect")))
                Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, TSQLConnectionOption.eConnSqlDialect, Elrevia.Vcl.SysUtils.Unit.StrToInt(Elrevia.Vcl.SysUtils.Unit.Trim(this.connectionParams.get_Values("SqlDialect"))));

            this.SetBoolOption("OS Authentication", TSQLConnectionOption.eConnOSAuthentication);

            if (!string.IsNullOrEmpty(this.connectionParams.get_Values("Server Port")))
                Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, TSQLConnectionOption.eConnServerPort, Elrevia.Vcl.SysUtils.Unit.Trim(this.connectionParams.get_Values("Server Port")));

            this.SetBoolOption("Multiple Transaction", TSQLConnectionOption.eConnMultipleTransaction);
            this.SetBoolOption("Trim Char", TSQLConnectionOption.eConnTrimChar);

            if (!string.IsNullOrEmpty(this.connectionParams.get_Values("Custom String")))
                Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, TSQLConnectionOption.eConnCustomInfo, Elrevia.Vcl.SysUtils.Unit.Trim(this.connectionParams.get_Values("Custom String")));

            if (!string.IsNullOrEmpty(this.connectionParams.get_Values("Connection Timeout")))
                Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, TSQLConnectionOption.eConnTimeOut, Elrevia.Vcl.SysUtils.Unit.StrToInt(Elrevia.Vcl.SysUtils.Unit.Trim(this.connectionParams.get_Values("Connection Timeout"))));
        }

        /// <summary>
        /// Changing the name clears the last error, disconnects (unless streaming), and closes
        /// datasets. At design time outside streaming, Params is reloaded from the new section, and
        /// DriverName is updated from its DriverName key. If both the driver name and the new name
        /// are blank, the library settings and Params are cleared as well.
        /// </summary>
        internal void SetConnectionName(string value)
        {
            if (SameString(this.connectionName, value))
                return;

            this.lastError = "";

            if (!this.InState(ComponentStateLoading) && this.Connected)
                this.Connected = false;

            // Settings are wiped only when nothing else identifies the driver.
            if (string.IsNullOrEmpty(this.driverName) && string.IsNullOrEmpty(value))
            {
                this.vendorLib = "";
                this.libraryName = "";
                this.connectionParams.Clear();
            }

            this.paramsLoaded = false;
            this.connectionName = value;

            if (!this.InState(ComponentStateLoading))
                this.CloseDataSets();

            if (!this.InState(ComponentStateDesigning) || this.InState(ComponentStateLoading))
                return;

            this.connectionParams.Clear();

            if (string.IsNullOrEmpty(value))
                return;

            // Setting DriverName through the property runs SetDriverName, which can reload driver
            // defaults before the section is read.
            string newDriverName = Unit.GetIniToken(this.connectionName, "DriverName", this.ConnectionRegistryFile);

            if (!SameString(newDriverName, this.DriverName))
                this.DriverName = newDriverName;

            this.LoadParamsFromIniFile("");
        }

        /// <summary>
        /// Requires an inactive connection. Without a ConnectionName, the library names and Params
        /// are cleared because they came from the old driver. At design time outside streaming, the
        /// library names are then read from the driver INI file, and driver default parameters are
        /// loaded if no connection name is set. Any failure there is reported as the driver missing
        /// from the configuration file.
        /// </summary>
        internal void SetDriverName(string value)
        {
            if (SameString(this.driverName, value))
                return;

            this.CheckInactive();

            if (string.IsNullOrEmpty(this.connectionName))
            {
                this.vendorLib = "";
                this.libraryName = "";
                this.getDriverFunc = "";
                this.connectionParams.Clear();
            }

            this.driverName = value;

            if (!this.InState(ComponentStateDesigning) || this.InState(ComponentStateLoading))
                return;

            this.connectionParams.Clear();
            // Cleared so that LoadDriverParams, through LoadParamsFromIniFile, is not skipped by
            // the loaded guard.
            this.paramsLoaded = false;

            if (string.IsNullOrEmpty(this.driverName))
                return;

            try
            {
                this.vendorLib = Elrevia.Vcl.SysUtils.Unit.Trim(Unit.GetIniToken(this.driverName, "VendorLib", this.DriverRegistryFile));
                this.libraryName = Elrevia.Vcl.SysUtils.Unit.Trim(Unit.GetIniToken(this.driverName, "LibraryName", this.DriverRegistryFile));
                this.getDriverFunc = Elrevia.Vcl.SysUtils.Unit.Trim(Unit.GetIniToken(this.driverName, "GetDriverFunc", this.DriverRegistryFile));

                if (string.IsNullOrEmpty(this.connectionName))
                    LoadDriverParams(this);
            }
            catch (Exception)
            {
                Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(LoadResourceString("Elrevia.Vcl.SqlConst:SDriverNotInConfigFile"), new object[2] { value, this.DriverRegistryFile }, null);
            }
        }

        /// <summary>
        /// Turning KeepConnection off closes the connection at once if no client is registered;
        /// turning it on never opens anything.
        /// </summary>
        internal void SetKeepConnection(bool value)
        {
            if (this.keepConnection == value)
                return;

            this.keepConnection = value;

            if (value || this.clientCount != 0)
                return;

            base.Close();
        }

        internal void SetParams(TStrings value)
        {
            this.CheckInactive();
            this.connectionParams.Assign(value);
        }

        /// <summary>
        /// Skips the call when no cursor procedure is installed. When SQLHourGlass is off, only
        /// cursor 0 passes, so restores still happen but busy cursors are suppressed. Example:
        /// hourglass off with -11 does nothing, while 0 calls the procedure.
        /// </summary>
        internal void SetCursor(int cursor)
        {
            if (!this.SQLHourGlass && cursor != 0 || Elrevia.Vcl.Db.Unit.ScreenCursorProc == null)
                return;

            Elrevia.Vcl.Db.Unit.ScreenCursorProc(cursor);
        }

        /// <summary>
        /// Stores the value as at least four hex digits. Example: 1033 becomes "0409", which
        /// GetLocaleCode reads back as 1033.
        /// </summary>
        internal void SetLocaleCode(int value)
        {
            this.connectionParams.set_Values("LocaleCode", Elrevia.Vcl.SysUtils.Unit.IntToHex(value, 4));
        }

        internal void UnregisterTraceMonitor(object client)
        {
            this.monitorList.Remove(client);
        }

        /// <summary>
        /// Returns a zero status unchanged; any other status goes to SQLError, which raises, so a
        /// return from here means success.
        /// </summary>
        protected internal ushort Check(ushort status)
        {
            if ((int)status != 0)
                this.SQLError(status, TSQLExceptionType.exceptConnection, IntPtr.Zero);

            return status;
        }

        /// <summary>
        /// Acts on the numeric flag value: 0 only opens, 1 closes and then reopens, 2 only closes,
        /// and 3 or more does nothing.
        /// </summary>
        protected internal void CheckConnection(EConnectFlag eFlag)
        {
            if ((byte)eFlag >= (byte)1 && (byte)eFlag < (byte)3)
                base.Close();

            if ((byte)eFlag >= (byte)2)
                return;

            base.Open();
        }

        /// <summary>
        /// Called by DoConnect after the metadata handle exists. It caches the quote character and
        /// sends BlobSize, or -1 when that parameter is blank. It then reads the two
        /// transaction-support flags as 4-byte values straight into their fields, and their return
        /// status is ignored.
        /// </summary>
        protected internal virtual void ConnectionOptions()
        {
            this.GetQuoteChar();

            if (!string.IsNullOrEmpty(this.connectionParams.get_Values("BlobSize")))
                Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, TSQLConnectionOption.eConnBlobSize, Elrevia.Vcl.SysUtils.Unit.StrToInt(Elrevia.Vcl.SysUtils.Unit.Trim(this.connectionParams.get_Values("BlobSize"))));
            else
                Elrevia.Vcl.DBXpress.Unit.ISQLConnection_SetOption(this.sqlConnection, TSQLConnectionOption.eConnBlobSize, -1);

            short length;
            Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_GetOption(this.metaData, TSQLMetaDataOption.eMetaSupportsTransaction, ref this.transactionsSupported, (short)4, out length);
            Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_GetOption(this.metaData, TSQLMetaDataOption.eMetaSupportsTransactions, ref this.multipleTransactionsSupported, (short)4, out length);
        }

        /// <summary>
        /// Connects in a fixed order. The library and driver are loaded, a native connection is
        /// created, and the login values are gathered. Tracing and options are set before connect,
        /// and the metadata handle is read after it. Reaching the end marks the state open.
        /// </summary>
        protected internal override void DoConnect()
        {
            this.CheckLoginParams();
            this.ConnectionState = TConnectionState.csStateConnecting;
            this.SetCursor(-11);
            TStrings loginParams = new TStringList();

            try
            {
                this.LoadSQLDll();
                // A nonzero status here raises a load error naming the vendor library, not a
                // driver message, because no connection exists yet to supply one.
                ushort status = Elrevia.Vcl.DBXpress.Unit.GetSQLDriver(this.SQLDllHandle, this.GetDriverFunc, this.vendorLib, Elrevia.Vcl.SysUtils.Unit.Trim(this.connectionParams.get_Values("ErrorResourceFile")), ref this.sqlDriver);

                if ((int)status != 0)
                    Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(LoadResourceString("Elrevia.Vcl.SqlConst:SDllLoadError"), new object[1] { this.vendorLib }, null);

                // Driver and connection calls go through Check, which reports the message the
                // native connection holds.
                this.Check(Elrevia.Vcl.DBXpress.Unit.ISQLDriver_SetOption(this.sqlDriver, TSQLDriverOption.eDrvRestrict, 0));
                this.Check(Elrevia.Vcl.DBXpress.Unit.ISQLDriver_getSQLConnection(this.sqlDriver, ref this.sqlConnection));
                this.GetLoginParams(loginParams);
                this.RegisterTraceCallback(true);
                this.SetConnectionParams();
                this.Check(Elrevia.Vcl.DBXpress.Unit.ISQLConnection_connect(this.Connection, Elrevia.Vcl.SysUtils.Unit.Trim(loginParams.get_Values("Database")), loginParams.get_Values("USER_NAME"), loginParams.get_Values("PASSWORD")));
                Unit.SQLResourceMgr.AddConnection(this.sqlConnection);
                short length;
                // Fills maxStmtsPerConn; its status is not checked, so a driver that ignores the
                // option leaves the previous value.
                Elrevia.Vcl.DBXpress.Unit.ISQLConnection_GetOption(this.sqlConnection, TSQLConnectionOption.eConnMaxActiveComm, ref this.maxStmtsPerConn, (short)4, out length);
                this.Check(Elrevia.Vcl.DBXpress.Unit.ISQLConnection_getSQLMetaData(this.Connection, out this.metaData));
                string schemaName = Elrevia.Vcl.SysUtils.Unit.Trim(loginParams.get_Values("USER_NAME"));

                // A non-blank user name becomes the default metadata schema, so schema lookups see
                // that user's objects.
                if (!string.IsNullOrEmpty(schemaName))
                    Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_SetOption(this.metaData, TSQLMetaDataOption.eMetaSchemaName, schemaName);

                this.ConnectionOptions();
                this.ConnectionState = TConnectionState.csStateOpen;
            }
            finally
            {
                this.SetCursor(0);
                loginParams.Free();

                // A state still marked connecting means an exception came before the end of the
                // try block. Handles are then released in reverse order of creation and the
                // library module is freed, so a failed connect leaves nothing open.
                if (this.ConnectionState == TConnectionState.csStateConnecting)
                {
                    if (this.sqlConnection != IntPtr.Zero)
                    {
                        Unit.SQLResourceMgr.RemoveConnection(this.sqlConnection);
                        Elrevia.Vcl.DBXpress.Unit.ISQLConnection_release(this.sqlConnection);
                        this.sqlConnection = IntPtr.Zero;
                    }

                    this.ConnectionState = TConnectionState.csStateClosed;

                    if (this.SQLDllHandle != 0)
                    {
                        if (this.sqlDriver != IntPtr.Zero)
                        {
                            Elrevia.Vcl.DBXpress.Unit.ISQLDriver_release(this.sqlDriver);
                            this.sqlDriver = IntPtr.Zero;
                        }

                        Unit.SQLResourceMgr.FreeModule(this.SQLDllHandle);
                        this.SQLDllHandle = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing native unless a driver was obtained, but always clears paramsLoaded.
        /// Datasets are closed and tracing is removed before the metadata, connection, driver and
        /// library module are released in that order.
        /// </summary>
        protected internal override void DoDisconnect()
        {
            if (this.sqlDriver != IntPtr.Zero)
            {
                this.ConnectionState = TConnectionState.csStateDisconnecting;
                this.CloseDataSets();
                this.RegisterTraceCallback(false);

                if (this.metaData != IntPtr.Zero)
                {
                    Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_release(this.metaData);
                    this.metaData = IntPtr.Zero;
                }

                if (this.sqlConnection != IntPtr.Zero)
                {
                    Elrevia.Vcl.DBXpress.Unit.ISQLConnection_disconnect(this.sqlConnection);
                    Unit.SQLResourceMgr.RemoveConnection(this.sqlConnection);
                    // Open transactions die with the native connection, so the counter is zeroed
                    // with it.
                    this.transactionCount = 0;
                    Elrevia.Vcl.DBXpress.Unit.ISQLConnection_release(this.sqlConnection);
                    this.sqlConnection = IntPtr.Zero;
                }

                if (this.SQLDllHandle != 0)
                {
                    Elrevia.Vcl.DBXpress.Unit.ISQLDriver_release(this.sqlDriver);
                    this.sqlDriver = IntPtr.Zero;
                    Unit.SQLResourceMgr.FreeModule(this.SQLDllHandle);
                    this.SQLDllHandle = 0;
                }

                this.ConnectionState = TConnectionState.csStateClosed;
            }

            this.paramsLoaded = false;
        }

        /// <summary>
        /// True only with a native handle and a state other than closed, connecting or
        /// disconnecting. During DoConnect it therefore stays false until the open state is set.
        /// </summary>
        protected internal override bool GetConnected()
        {
            if (this.sqlConnection != IntPtr.Zero)
            {
                TConnectionState state = this.ConnectionState;

                switch (state)
                {
                    case TConnectionState.csStateClosed:
                    case TConnectionState.csStateConnecting:
                        return false;
                }

                return state != TConnectionState.csStateDisconnecting;
            }

            return false;
        }

        protected internal TCustomSQLDataSet GetDataSet(int Index)
        {
            return base.GetDataSet(Index) as TCustomSQLDataSet;
        }

        protected internal override void Loaded()
        {
            base.Loaded();
        }

        /// <summary>
        /// Loads the library only when no handle is held and raises if loading fails. It registers
        /// the handle with the resource manager on every call, including when the handle was
        /// already loaded.
        /// </summary>
        protected internal void LoadSQLDll()
        {
            if (this.SQLDllHandle == 0)
                this.SQLDllHandle = Elrevia.Vcl.Windows.Unit.LoadLibrary(this.LibraryName);

            if (this.SQLDllHandle == 0)
                Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(LoadResourceString("Elrevia.Vcl.SqlConst:SDllLoadError"), new object[1] { this.LibraryName }, null);

            Unit.SQLResourceMgr.AddModule(this.SQLDllHandle);
        }

        protected internal override void Notification(Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
        }

        protected internal void OpenSchema(TSchemaType eKind, string sInfo, TStrings List)
        {
            this.OpenSchema(eKind, sInfo, "", List);
        }

        /// <summary>
        /// Fills List with the distinct names from a metadata query after ensuring the connection.
        /// The column read depends on the kind: column, procedure, package, index or table names.
        /// The list is cleared first. Duplicates are dropped with an exact, case-sensitive compare
        /// against every earlier entry. The cursor and the schema dataset are released even when
        /// reading fails.
        /// </summary>
        protected internal void OpenSchema(TSchemaType eKind, string sInfo, string SSchemaName, TStrings List)
        {
            this.CheckConnection(EConnectFlag.eConnect);

            if (this.sqlConnection == IntPtr.Zero)
                Elrevia.Vcl.Db.Unit.DatabaseError(LoadResourceString("Elrevia.Vcl.SqlConst:SConnectionNameMissing"), null);

            TCustomSQLDataSet dataSet = null;
            TField field = null;
            string procedureName = null;

            // For procedure lookups, sInfo is passed as the package argument of OpenSchemaTable as
            // well as the info argument.
            if (eKind == TSchemaType.stProcedures)
                procedureName = sInfo;

            this.CheckActive();
            this.SetCursor(-11);

            try
            {
                dataSet = this.OpenSchemaTable(eKind, sInfo, "", procedureName, SSchemaName);

                if (dataSet != null)
                {
                    switch (eKind)
                    {
                        case TSchemaType.stColumns:
                            field = dataSet.FieldByName("COLUMN_NAME");
                            break;
                        case TSchemaType.stProcedures:
                            if (dataSet == null)
                                Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(LoadResourceString("Elrevia.Vcl.SqlConst:SStoredProcsNotSupported"), new object[1] { this.driverName }, null);

                            field = dataSet.FieldByName("PROC_NAME");
                            break;
                        case TSchemaType.stPackages:
                            if (dataSet == null)
                                Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(LoadResourceString("Elrevia.Vcl.SqlConst:SPackagesNotSupported"), new object[1] { this.driverName }, null);

                            field = dataSet.FieldByName("OBJECT_NAME");
                            break;
                        case TSchemaType.stIndexes:
                            field = dataSet.FieldByName("INDEX_NAME");
                            break;
                        case TSchemaType.stTables:
                        case TSchemaType.stSysTables:
                            field = dataSet.FieldByName("TABLE_NAME");
                            break;
                        case TSchemaType.stNoSchema:
                            break;
                    }

                    List.BeginUpdate();

                    try
                    {
                        List.Clear();

                        // Each row is checked against all entries added so far, so the cost grows
                        // with the square of the number of rows.
                        while (!dataSet.Eof)
                        {
                            string name = field.AsString;
                            bool found = false;
                            int count = List.Count;

                            for (int index = 0; index < count; index++)
                            {
                                if (Elrevia.Vcl.SysUtils.Unit.AnsiCompareStr(name, List.get_Strings(index)) == 0)
                                {
                                    found = true;
                                    break;
                                }
                            }

                            if (!found)
                                List.Add(name);

                            dataSet.Next();
                        }
                    }
                    finally
                    {
                        List.EndUpdate();
                    }
                }
            }
            finally
            {
                this.SetCursor(0);

                if (dataSet != null)
                    this.FreeSchemaTable(dataSet);
            }
        }

        protected internal override void RegisterClient(object Client, TConnectChangeEvent Event = null)
        {
            base.RegisterClient(Client, Event);
        }

        /// <summary>
        /// Builds and raises one error message. Status values 1 to 100 add a driver-level line: 64
        /// and 65 use their own texts, and other values are looked up in SQLErrorMsgs. The native
        /// message comes from the command, connection or metadata object chosen by eType. Both
        /// lines are joined with CR LF. If both are empty, the previous LastError is used, then a
        /// generic text with the numeric status. The text is stored in LastError before raising.
        /// </summary>
        protected internal void SQLError(ushort OpStatus, TSQLExceptionType eType, [In] IntPtr Command = default(IntPtr))
        {
            // Starts as nonzero, so an exception type without a case never adds a server message.
            ushort status = 100;
            StringBuilder message = null;
            string dbxError = "";
            string serverError = "";
            string errorText = "";
            short messageLength = 0;

            if (OpStatus > 0 && OpStatus <= 100)
            {
                if (OpStatus == 64)
                    dbxError = Elrevia.Vcl.SysUtils.Unit.Format(LoadResourceString("Elrevia.Vcl.SqlConst:SDBXError"), new object[1] { LoadResourceString("Elrevia.Vcl.SqlConst:SNODATA") });
                else if (OpStatus == 65)
                    dbxError = Elrevia.Vcl.SysUtils.Unit.Format(LoadResourceString("Elrevia.Vcl.SqlConst:SDBXError"), new object[1] { LoadResourceString("Elrevia.Vcl.SqlConst:SSQLERROR") });
                else
                    dbxError = Elrevia.Vcl.SysUtils.Unit.Format(LoadResourceString("Elrevia.Vcl.SqlConst:SDBXError"), new object[1] { Unit.SQLErrorMsgs[(int)OpStatus] });
            }

            switch (eType)
            {
                case TSQLExceptionType.exceptCommand:
                    status = Elrevia.Vcl.DBXpress.Unit.ISQLCommand_getErrorMessageLen(Command, out messageLength);

                    if (status == 0 && messageLength > 0)
                    {
                        // Capacity is one more than the reported length to leave room for the
                        // terminator.
                        message = new StringBuilder(messageLength + 1);
                        status = Elrevia.Vcl.DBXpress.Unit.ISQLCommand_getErrorMessage(Command, message);
                    }
                    break;
                case TSQLExceptionType.exceptConnection:
                    status = Elrevia.Vcl.DBXpress.Unit.ISQLConnection_getErrorMessageLen(this.sqlConnection, out messageLength);

                    if (status == 0 && messageLength > 0)
                    {
                        message = new StringBuilder(messageLength + 1);
                        status = Elrevia.Vcl.DBXpress.Unit.ISQLConnection_getErrorMessage(this.sqlConnection, message);
                    }
                    break;
                case TSQLExceptionType.exceptMetaData:
                    status = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_getErrorMessageLen(this.metaData, out messageLength);

                    if (status == 0 && messageLength > 0)
                    {
                        message = new StringBuilder(messageLength + 1);
                        status = Elrevia.Vcl.DBXpress.Unit.ISQLMetaData_getErrorMessage(this.metaData, message);
                    }
                    break;
            }

            if (status == 0 && messageLength > 0)
                serverError = Elrevia.Vcl.SysUtils.Unit.Format(LoadResourceString("Elrevia.Vcl.SqlConst:SSQLServerError"), new object[1] { message.ToString() });

            if (dbxError.Length > 0)
                errorText = dbxError;

            if (serverError.Length > 0)
            {
                if (errorText.Length > 0)
                    errorText = errorText + "\r" + "\n";

                errorText += serverError;
            }

            if (errorText.Length == 0 && !string.IsNullOrEmpty(this.LastError))
                errorText = this.LastError;

            if (errorText.Length == 0)
                errorText = Elrevia.Vcl.SysUtils.Unit.Format(LoadResourceString("Elrevia.Vcl.SqlConst:SDBXUNKNOWNERROR"), new object[1] { Elrevia.Vcl.SysUtils.Unit.IntToStr((int)OpStatus) });

            this.lastError = errorText;
            Elrevia.Vcl.Db.Unit.DatabaseError(errorText, null);
        }

        protected internal override void UnRegisterClient(object Client)
        {
            base.UnRegisterClient(Client);
        }

        protected internal IntPtr Connection
        {
            get
            {
                return this.sqlConnection;
            }
        }

        protected internal string ConnectionRegistryFile
        {
            get
            {
                return this.connectionRegistryFile;
            }
        }

        protected internal IntPtr Driver
        {
            get
            {
                return this.sqlDriver;
            }
        }

        protected internal string DriverRegistryFile
        {
            get
            {
                return this.GetDriverRegistryFile();
            }
        }

        protected internal string LastError
        {
            get
            {
                return this.lastError;
            }
            set
            {
                this.lastError = value;
            }
        }

        protected internal string QuoteChar
        {
            get
            {
                return this.quoteChar;
            }
        }

        protected internal int SQLDllHandle
        {
            get
            {
                return this.sqlDllHandle;
            }
            set
            {
                this.sqlDllHandle = value;
            }
        }

        /// <summary>
        /// Sets defaults: AutoClone, KeepConnection, SQLHourGlass and LoginPrompt on, an empty
        /// quote character, and tables plus views as the table scope. If locating the connection
        /// registry file throws, an empty path is kept, so later INI loads fail only when used.
        /// </summary>
        public TSQLConnection(Component AOwner)
          : base(AOwner)
        {
            this.connectionParams = new TStringList();
            this.autoClone = true;

            try
            {
                this.connectionRegistryFile = Unit.GetConnectionRegistryFile(this.InState(ComponentStateDesigning));
            }
            catch (Exception)
            {
                this.connectionRegistryFile = "";
            }

            this.keepConnection = true;
            this.monitorList = new TList();
            this.sqlHourGlass = true;
            this.quoteChar = "";
            this.tableScope = TTableScopes.tsTable | TTableScopes.tsView;
            this.LoginPrompt = true;
        }

        /// <summary>
        /// Runs once, guarded by Disposed_. Monitors are released both before and after Close. The
        /// monitor list is freed before the base disposal and Params after it.
        /// </summary>
        public override void Dispose()
        {
            if (this.Disposed_)
                return;

            base.Destroying();
            this.ReleaseMonitors();
            base.Close();
            this.ReleaseMonitors();
            object monitors = this.monitorList;
            Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref monitors);
            this.monitorList = monitors as TList;
            base.Dispose();
            object parameters = this.connectionParams;
            Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref parameters);
            this.connectionParams = parameters as TStrings;
            this.Disposed_ = true;
        }

        /// <summary>
        /// Creates an unowned connection copying driver, library, parameter and scope settings from
        /// the root connection, with LoginPrompt and LoadParamsOnConnect off. The root is this
        /// connection or, for a clone, its parent. The clone connects only if this one is
        /// connected, and all of this connection's monitors are switched to it.
        /// </summary>
        public TSQLConnection CloneConnection()
        {
            TSQLConnection source;

            if (this.isClone)
                source = this.cloneParent;
            else
                source = this;

            TSQLConnection clone = new TSQLConnection(null);
            clone.isClone = true;
            clone.loadParamsOnConnect = false;
            clone.LoginPrompt = false;
            clone.driverName = source.driverName;
            clone.connectionName = source.connectionName;
            // Clones of the same root all receive the same name suffix.
            clone.Name = source.Name + "Clone1";
            clone.connectionParams.AddStrings(source.connectionParams);
            clone.getDriverFunc = source.getDriverFunc;
            clone.libraryName = source.libraryName;
            clone.vendorLib = source.VendorLib;
            clone.tableScope = source.TableScope;
            clone.Connected = this.Connected;
            clone.cloneParent = source;
            int count = this.monitorList.Count;

            for (int index = 0; index < count; index++)
                (this.monitorList.get_Items(index) as TSQLMonitor).SwitchConnection(clone);

            return clone;
        }

        /// <summary>
        /// Does nothing when the driver reports no transaction support. Otherwise it needs an open
        /// transaction and a native handle. The descriptor is copied into unmanaged memory for the
        /// native call and freed right after. Status 0 or 5 counts as success, and anything else
        /// raises through Check. The depth is decremented only after success, and CheckDisconnect
        /// runs at the end.
        /// </summary>
        public void Commit(TTransactionDesc TransDesc)
        {
            if (!(this.transactionsSupported != (Elrevia.Delphi.System.LongBool)0))
                return;

            if (this.InTransaction)
            {
                if (this.sqlConnection != IntPtr.Zero)
                {
                    ushort status;
                    IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TTransactionDesc)));

                    try
                    {
                        Marshal.StructureToPtr((object)TransDesc, ptr, false);
                        status = Elrevia.Vcl.DBXpress.Unit.ISQLConnection_commit(this.sqlConnection, ptr);
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(ptr);
                    }

                    switch ((int)status)
                    {
                        case 0:
                        case 5:
                            break;
                        default:
                            this.Check(status);
                            break;
                    }

                    this.transactionCount--;
                }
                else
                    Elrevia.Vcl.Db.Unit.DatabaseError(LoadResourceString("Elrevia.Vcl.SqlConst:SDatabaseClosed"), this);
            }
            else
                Elrevia.Vcl.Db.Unit.DatabaseError(LoadResourceString("Elrevia.Vcl.SqlConst:SNoActiveTrans"), this);

            this.CheckDisconnect();
        }

        /// <summary>
        /// Runs a statement for its row count only. Passing null selects the prepare-and-execute
        /// path, and any returned object is freed.
        /// </summary>
        public int Execute([In] string SQL, TParams Params)
        {
            object ResultSet = null;
            int rowsAffected = this.Execute(SQL, Params, ref ResultSet);

            if (ResultSet != null)
                Elrevia.Delphi.System.TObjectHelper.Free(ResultSet);

            return rowsAffected;
        }

        /// <summary>
        /// Runs SQL through a temporary dataset in one of two ways. A null ResultSet prepares,
        /// binds and executes the statement and returns the affected row count. A non-null
        /// ResultSet copies the parameters as P1, P2 and so on, opens the dataset, and hands it
        /// back through ResultSet with a count of 0. Example: two params are named P1 and P2. The
        /// cursor and the open state are restored even on failure.
        /// </summary>
        public int Execute([In] string SQL, TParams Params, ref object ResultSet)
        {
            int rowsAffected = 0;
            int paramCount;
            string sqlText;
            uint rows = 0;
            TCustomSQLDataSet dataSet = new TCustomSQLDataSet(null);

            try
            {
                this.CheckConnection(EConnectFlag.eConnect);
                this.SetCursor(-11);
                dataSet.SQLConnection = this;
                this.ConnectionState = TConnectionState.csStateExecuting;

                if (Params != null && ((TCollection)Params).Count > 0)
                {
                    // Parameter markers are rewritten using the parameter count and the driver's
                    // quote character, fetched again here.
                    sqlText = Unit.ReplaceParams(SQL, ((TCollection)Params).Count, this.GetQuoteChar());
                    paramCount = ((TCollection)Params).Count;
                }
                else
                {
                    sqlText = SQL ?? "";
                    paramCount = 0;
                }

                dataSet.FCommandText = sqlText;

                // Null selects the no-result path. The overload above passes null and
                // frees whatever comes back.
                if (ResultSet == null)
                {
                    dataSet.CheckStatement(false);
                    ushort status = Elrevia.Vcl.DBXpress.Unit.ISQLCommand_prepare(dataSet.FStatement, sqlText, (ushort)paramCount);

                    if (status != 0)
                        this.SQLError(status, TSQLExceptionType.exceptCommand, dataSet.FStatement);

                    if (paramCount > 0)
                        Unit.SetSQLParamsFromDataSet(this, dataSet.FStatement, Params);

                    status = Elrevia.Vcl.DBXpress.Unit.ISQLCommand_execute(dataSet.FStatement, ref dataSet.FCursor);

                    if (status != 0)
                        this.SQLError(status, TSQLExceptionType.exceptCommand, dataSet.FStatement);

                    status = Elrevia.Vcl.DBXpress.Unit.ISQLCommand_getRowsAffected(dataSet.FStatement, ref rows);

                    if (status != 0)
                        this.SQLError(status, TSQLExceptionType.exceptCommand, dataSet.FStatement);

                    rowsAffected = (int)rows;
                }
                else
                {
                    for (int index = 0; index < paramCount; index++)
                    {
                        dataSet.Params.CreateParam(Params.get_Items(index).DataType, Elrevia.Vcl.SysUtils.Unit.Format("P%d", new object[] { index + 1 }), TParamType.ptInput);
                        dataSet.Params.get_Items(index).Value = Params.get_Items(index).Value;
                    }

                    dataSet.MaxBlobSize = -1;
                    dataSet.Active = true;
                }
            }
            finally
            {
                this.SetCursor(0);

                // On the result path the caller owns the dataset even if opening it threw.
                if (ResultSet == null)
                    dataSet.Free();
                else
                    ResultSet = dataSet;

                this.ConnectionState = TConnectionState.csStateOpen;
            }

            return rowsAffected;
        }

        /// <summary>
        /// Runs SQL with no parameters and no prepare step, possibly on a clone chosen by
        /// GetConnectionForStatement. The rowset size comes from the RowsetSize parameter. It
        /// defaults to 20 when that parameter is blank or is not a number. Any returned cursor is
        /// released, and the command is closed and released here. Any nonzero status raises an
        /// error from the command's own message.
        /// </summary>
        public int ExecuteDirect([In] string SQL)
        {
            // Connects first, so the clone decision below sees the current statement limit.
            this.CheckConnection(EConnectFlag.eConnect);
            ushort status;
            IntPtr command;
            IntPtr cursor = IntPtr.Zero;
            int rowsAffected = 0;
            int rowsetSize = 20;
            TSQLConnection connection = this.GetConnectionForStatement();
            uint rows = 0;

            if (Elrevia.Vcl.DBXpress.Unit.ISQLConnection_getSQLCommand(connection.sqlConnection, out command) == 0)
            {
                // RowsetSize is read from this connection's Params even when the command runs on a
                // clone.
                if (!string.IsNullOrEmpty(this.Params.get_Values("RowsetSize")))
                {
                    try
                    {
                        rowsetSize = Elrevia.Vcl.SysUtils.Unit.StrToInt(Elrevia.Vcl.SysUtils.Unit.Trim(this.Params.get_Values("RowsetSize")));
                    }
                    catch (Exception)
                    {
                        rowsetSize = 20;
                    }
                }

                Elrevia.Vcl.DBXpress.Unit.ISQLCommand_SetOption(command, TSQLCommandOption.eCommRowsetSize, rowsetSize);
                try
                {
                    // The cursor is always released in the finally block, even on success, so no
                    // rows are kept.
                    status = Elrevia.Vcl.DBXpress.Unit.ISQLCommand_executeImmediate(command, SQL, ref cursor);

                    // Rows are read only after success; a failure in either call leaves a nonzero
                    // status for SQLError below.
                    if (status == 0)
                    {
                        status = Elrevia.Vcl.DBXpress.Unit.ISQLCommand_getRowsAffected(command, ref rows);
                        rowsAffected = (int)rows;
                    }

                    if (status != 0)
                        this.SQLError(status, TSQLExceptionType.exceptCommand, command);
                }
                finally
                {
                    if (cursor != IntPtr.Zero)
                        Elrevia.Vcl.DBXpress.Unit.ISQLCursor_release(cursor);

                    Elrevia.Vcl.DBXpress.Unit.ISQLCommand_close(command);
                    Elrevia.Vcl.DBXpress.Unit.ISQLCommand_release(command);
                }
            }

            return rowsAffected;
        }

        public void GetFieldNames([In] string TableName, TStrings List)
        {
            this.OpenSchema(TSchemaType.stColumns, TableName, List);
        }

        public void GetIndexNames([In] string TableName, TStrings List)
        {
            this.OpenSchema(TSchemaType.stIndexes, TableName, "", List);
        }

        public void GetIndexNames([In] string TableName, [In] string SchemaName, TStrings List)
        {
            this.OpenSchema(TSchemaType.stIndexes, TableName, SchemaName, List);
        }

        public void GetProcedureNames(TStrings List)
        {
            this.OpenSchema(TSchemaType.stProcedures, "", List);
        }

        public void GetProcedureNames([In] string PackageName, TStrings List)
        {
            this.OpenSchema(TSchemaType.stProcedures, PackageName, "", List);
        }

        public void GetProcedureNames([In] string PackageName, [In] string SchemaName, TStrings List)
        {
            this.OpenSchema(TSchemaType.stProcedures, PackageName, SchemaName, List);
        }

        public void GetPackageNames(TStrings List)
        {
            this.OpenSchema(TSchemaType.stPackages, "", List);
        }

        public void GetProcedureParams(string ProcedureName, TList List)
        {
            this.GetProcedureParams(ProcedureName, "", List);
        }

        public void GetProcedureParams(string ProcedureName, string PackageName, TList List)
        {
            this.GetProcedureParams(ProcedureName, PackageName, "", List);
        }

        public void GetTableNames(TStrings List, string SchemaName, bool SystemTables = false)
        {
            TSchemaType schemaType;

            if (SystemTables)
                schemaType = TSchemaType.stSysTables;
            else
                schemaType = TSchemaType.stTables;

            this.OpenSchema(schemaType, "", SchemaName, List);
        }

        public void GetTableNames(TStrings List, bool SystemTables = false)
        {
            this.GetTableNames(List, "", SystemTables);
        }

        /// <summary>
        /// Replaces Params with the section named after ConnectionName from FFileName, or from the
        /// connection registry file when FFileName is blank. It is skipped when parameters are
        /// already loaded, and it raises if no name is set or the file does not exist. The loaded
        /// flag is set only after a successful read, so a failed load can be retried.
        /// </summary>
        public void LoadParamsFromIniFile(string FFileName = "")
        {
            if (this.paramsLoaded)
                return;

            if (string.IsNullOrEmpty(this.connectionName))
                Elrevia.Vcl.Db.Unit.DatabaseError(LoadResourceString("Elrevia.Vcl.SqlConst:SConnectionNameMissing"), null);

            TStrings sectionValues = new TStringList();

            try
            {
                string fileName;

                if (string.IsNullOrEmpty(FFileName))
                    fileName = this.ConnectionRegistryFile;
                else
                    fileName = FFileName;

                TMemIniFile iniFile = new TMemIniFile(fileName);

                try
                {
                    if (Elrevia.Vcl.SysUtils.Unit.FileExists(fileName))
                    {
                        iniFile.ReadSectionValues(this.connectionName, sectionValues);
                        this.Params.BeginUpdate();

                        try
                        {
                            this.Params.Clear();
                            this.Params.AddStrings(sectionValues);
                        }
                        finally
                        {
                            this.Params.EndUpdate();
                        }
                    }
                    else
                        Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(LoadResourceString("Elrevia.Vcl.SqlConst:SMissingDriverRegFile"), new object[1] { fileName }, null);
                }
                finally
                {
                    ((TCustomIniFile)iniFile).Free();
                }
            }
            finally
            {
                sectionValues.Free();
            }

            this.paramsLoaded = true;
        }

        /// <summary>
        /// Mirrors Commit: the same support check, descriptor marshalling, accepted status values
        /// of 0 and 5, depth decrement and final CheckDisconnect.
        /// </summary>
        public void Rollback(TTransactionDesc TransDesc)
        {
            if (!(this.transactionsSupported != (Elrevia.Delphi.System.LongBool)0))
                return;

            if (this.InTransaction)
            {
                if (this.sqlConnection != IntPtr.Zero)
                {
                    ushort status;
                    IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TTransactionDesc)));

                    try
                    {
                        Marshal.StructureToPtr((object)TransDesc, ptr, false);
                        status = Elrevia.Vcl.DBXpress.Unit.ISQLConnection_rollback(this.sqlConnection, ptr);
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(ptr);
                    }

                    switch ((int)status)
                    {
                        case 0:
                        case 5:
                            break;
                        default:
                            this.Check(status);
                            break;
                    }

                    this.transactionCount--;
                }
                else
                    Elrevia.Vcl.Db.Unit.DatabaseError(LoadResourceString("Elrevia.Vcl.SqlConst:SDatabaseClosed"), this);
            }
            else
                Elrevia.Vcl.Db.Unit.DatabaseError(LoadResourceString("Elrevia.Vcl.SqlConst:SNoActiveTrans"), this);

            this.CheckDisconnect();
        }

        /// <summary>
        /// Always stores the event and client info. The native callback is changed right away only
        /// while connected and not streaming; otherwise DoConnect installs it later. A null event
        /// or non-positive info removes any installed callback.
        /// </summary>
        public void SetTraceCallbackEvent(TSQLCallbackEvent Event, int IClientInfo)
        {
            this.traceCallbackEvent = Event;
            this.traceClientInfo = IClientInfo;

            if (this.Connected && !this.InState(ComponentStateLoading))
                this.RegisterTraceCallback(Event != null && IClientInfo > 0);
        }

        /// <summary>
        /// Connects first, then needs transaction support; a driver without it makes this a silent
        /// no-op. A second transaction is allowed only when nesting is supported; otherwise an
        /// active-transaction error is raised. The depth is incremented only when the native call
        /// returns 0 or 5.
        /// </summary>
        public void StartTransaction(TTransactionDesc TransDesc)
        {
            this.CheckConnection(EConnectFlag.eConnect);

            if (this.Connected)
            {
                if (this.transactionsSupported != (Elrevia.Delphi.System.LongBool)0)
                {
                    this.CheckActive();

                    if (!this.InTransaction || this.multipleTransactionsSupported != (Elrevia.Delphi.System.LongBool)0)
                    {
                        ushort status;
                        IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(TTransactionDesc)));

                        try
                        {
                            Marshal.StructureToPtr((object)TransDesc, ptr, false);
                            status = Elrevia.Vcl.DBXpress.Unit.ISQLConnection_beginTransaction(this.sqlConnection, ptr);
                        }
                        finally
                        {
                            Marshal.FreeHGlobal(ptr);
                        }

                        switch ((int)status)
                        {
                            case 0:
                            case 5:
                                break;
                            default:
                                this.Check(status);
                                break;
                        }

                        this.transactionCount++;
                    }
                    else
                        Elrevia.Vcl.Db.Unit.DatabaseError(LoadResourceString("Elrevia.Vcl.SqlConst:SActiveTrans"), this);
                }
            }
            else
                Elrevia.Vcl.Db.Unit.DatabaseError(LoadResourceString("Elrevia.Vcl.SqlConst:SDatabaseClosed"), this);
        }

        [Browsable(false)]
        public uint ActiveStatements
        {
            get
            {
                return this.activeStatements;
            }
        }

        [Browsable(false)]
        public bool AutoClone
        {
            get
            {
                return this.autoClone;
            }
            set
            {
                this.autoClone = value;
            }
        }

        [Browsable(false)]
        public TConnectionState ConnectionState
        {
            get
            {
                return this.connectionState;
            }
            set
            {
                this.connectionState = value;
            }
        }

        /// <summary>
        /// Exposes base datasets as SQL datasets; an entry of another type comes back as null.
        /// </summary>
        [IndexerName("DataSets")]
        [Browsable(false)]
        public TCustomSQLDataSet this[int Index]
        {
            get
            {
                return this.GetDataSet(Index);
            }
        }

        [Browsable(false)]
        public bool InTransaction
        {
            get
            {
                return this.GetInTransaction();
            }
        }

        [Browsable(false)]
        public int LocaleCode
        {
            get
            {
                return this.GetLocaleCode();
            }
            set
            {
                this.SetLocaleCode(value);
            }
        }

        [Browsable(false)]
        public uint MaxStmtsPerConn
        {
            get
            {
                return this.maxStmtsPerConn;
            }
        }

        [Browsable(false)]
        public IntPtr MetaData
        {
            get
            {
                return this.metaData;
            }
        }

        [Browsable(false)]
        public Elrevia.Delphi.System.LongBool MultipleTransactionsSupported
        {
            get
            {
                return this.multipleTransactionsSupported;
            }
        }

        [Browsable(false)]
        public bool ParamsLoaded
        {
            get
            {
                return this.paramsLoaded;
            }
            set
            {
                this.paramsLoaded = value;
            }
        }

        [Browsable(false)]
        public IntPtr SQLConnection
        {
            get
            {
                return this.sqlConnection;
            }
            set
            {
                this.sqlConnection = value;
            }
        }

        [Browsable(false)]
        public bool SQLHourGlass
        {
            get
            {
                return this.sqlHourGlass;
            }
            set
            {
                this.sqlHourGlass = value;
            }
        }

        [Browsable(false)]
        public TSQLCallbackEvent TraceCallbackEvent
        {
            // Only this getter is synchronized; the field is written without the lock by
            // SetTraceCallbackEvent.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this.traceCallbackEvent;
            }
        }

        [Browsable(false)]
        public Elrevia.Delphi.System.LongBool TransactionsSupported
        {
            get
            {
                return this.transactionsSupported;
            }
        }

        [Browsable(true)]
        public string ConnectionName
        {
            get
            {
                return this.GetConnectionName();
            }
            set
            {
                this.SetConnectionName(value);
            }
        }

        [Browsable(true)]
        public string DriverName
        {
            get
            {
                return this.driverName;
            }
            set
            {
                this.SetDriverName(value);
            }
        }

        [Browsable(true)]
        public string GetDriverFunc
        {
            get
            {
                return this.getDriverFunc;
            }
            set
            {
                this.getDriverFunc = value;
            }
        }

        /// <summary>
        /// Setting this goes through SetKeepConnection, which may close the connection when turned
        /// off.
        /// </summary>
        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool KeepConnection
        {
            get
            {
                return this.keepConnection;
            }
            set
            {
                this.SetKeepConnection(value);
            }
        }

        /// <summary>
        /// The getter can read the INI file, so it may differ from the stored field; the setter
        /// stores the value without validation.
        /// </summary>
        [Browsable(true)]
        public string LibraryName
        {
            get
            {
                return this.GetLibraryName();
            }
            set
            {
                this.libraryName = value;
            }
        }

        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool LoadParamsOnConnect
        {
            get
            {
                return this.loadParamsOnConnect;
            }
            set
            {
                this.loadParamsOnConnect = value;
            }
        }

        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public new bool LoginPrompt
        {
            get
            {
                return base.LoginPrompt;
            }
            set
            {
                base.LoginPrompt = value;
            }
        }

        /// <summary>
        /// Assigning copies the lines into the existing list and raises if connected at run time.
        /// </summary>
        [Browsable(true)]
        public TStrings Params
        {
            get
            {
                return this.connectionParams;
            }
            set
            {
                this.SetParams(value);
            }
        }

        [Browsable(true)]
        [DefaultValue((short)12)]
        public TTableScopes TableScope
        {
            get
            {
                return this.tableScope;
            }
            set
            {
                this.tableScope = value;
            }
        }

        [Browsable(true)]
        public string VendorLib
        {
            get
            {
                return this.GetVendorLib();
            }
            set
            {
                this.vendorLib = value;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_AfterConnect()
        {
            return base.get_AfterConnect();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_AfterConnect(TNotifyEvent Value)
        {
            base.set_AfterConnect(Value);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_AfterDisconnect()
        {
            return base.get_AfterDisconnect();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_AfterDisconnect(TNotifyEvent Value)
        {
            base.set_AfterDisconnect(Value);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_BeforeConnect()
        {
            return base.get_BeforeConnect();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_BeforeConnect(TNotifyEvent Value)
        {
            base.set_BeforeConnect(Value);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_BeforeDisconnect()
        {
            return base.get_BeforeDisconnect();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_BeforeDisconnect(TNotifyEvent Value)
        {
            base.set_BeforeDisconnect(Value);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TSQLConnectionLoginEvent get_OnLogin()
        {
            return this.onLogin;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnLogin(TSQLConnectionLoginEvent Value)
        {
            this.onLogin = Value;
        }

        /// <summary>
        /// Holds a single handler: adding replaces any earlier one, and removing clears it only
        /// when the same delegate is passed.
        /// </summary>
        public event TSQLConnectionLoginEvent OnLogin
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnLogin(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)this.get_OnLogin() == (object)value)
                    this.set_OnLogin(null);
            }
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public new bool Connected
        {
            get
            {
                return base.Connected;
            }
            set
            {
                base.Connected = value;
            }
        }

        /// <summary>
        /// Reuses LoadParamsFromIniFile on the driver registry file by using the driver name as the
        /// section name for one call, then resets the connection name to blank. The three library
        /// keys are then removed from Params because they are kept in their own fields.
        /// </summary>
        private static void LoadDriverParams([In] TSQLConnection connection)
        {
            connection.connectionName = connection.DriverName;
            connection.LoadParamsFromIniFile(connection.DriverRegistryFile);
            connection.connectionName = "";
            int index = connection.Params.IndexOfName("VendorLib");

            if (index != -1)
                connection.Params.Delete(index);

            index = connection.Params.IndexOfName("LibraryName");

            if (index != -1)
                connection.Params.Delete(index);

            index = connection.Params.IndexOfName("GetDriverFunc");

            if (index != -1)
                connection.Params.Delete(index);
        }
    }
}
