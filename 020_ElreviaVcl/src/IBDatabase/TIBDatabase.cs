/*
 * Attaches to and detaches from a database through the library returned by GetGDSLibrary. FHandle
 * points to an unmanaged pointer-sized cell that the library fills on attach; a zero cell means
 * disconnected. Connecting builds a parameter block from Params, attaches, then reads the file's
 * SQL dialect and lowers SQLDialect to it. Two registries are kept: the transactions that include
 * this database and the TIBBase objects using it. Disconnect, drop and dispose walk copies of
 * these lists to notify, roll back or unlink them. Schema questions are answered by a TSchema
 * created on first use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBIntf;
using Elrevia.Vcl.IBSQLMonitor;
using Header = Elrevia.Vcl.IBHeader.Unit;

namespace Elrevia.Vcl.IBDatabase
{
    /// <summary>
    /// A connection to one database file through the client library: the attachment handle, the
    /// parameter block made from Params, the transactions that include this database and the
    /// statements and data sets that use it.
    /// </summary>
    public class TIBDatabase : TCustomConnection
    {
        /// <summary>
        /// The address of a cell rather than the handle itself, so the library can write the
        /// attachment into it and the code can clear it. A null address or a zero cell both read as
        /// not connected.
        /// </summary>
        internal IntPtr FHandle;
        internal string FDBName = "";
        internal TStrings FDBParams;
        /// <summary>
        /// The requested dialect. DoConnect lowers it to FDBSQLDialect, so a request for 3 against
        /// a dialect-1 file becomes 1.
        /// </summary>
        internal int FSQLDialect = 3;
        internal int FDBSQLDialect = 3;
        internal TTraceFlags FTraceFlags;
        internal TIBTransaction FDefaultTransaction;
        /// <summary>
        /// Private read_committed, rec_version, nowait transaction. Setting its DefaultDatabase to
        /// this database registers it in FTransactions as well.
        /// </summary>
        internal TIBTransaction FInternalTransaction;
        internal TIBSchema FSchema;
        /// <summary>
        /// AddTransaction checks for duplicates, so no transaction appears here twice.
        /// </summary>
        internal readonly List<TIBTransaction> FTransactions = new List<TIBTransaction>();
        /// <summary>
        /// Entries are added and removed by TIBBase.SetDatabase and SetTransaction, whose equality
        /// checks keep duplicates out.
        /// </summary>
        internal readonly List<TIBBase> FSQLObjects = new List<TIBBase>();
        internal IGDSLibrary FGDSLibrary;
        internal bool FDisposed;

        public TIBDatabase(Component AOwner) : base(AOwner)
        {
            // The library must be loaded before the handle cell is allocated and zeroed.
            FGDSLibrary = Elrevia.Vcl.IBIntf.Unit.GetGDSLibrary();
            FGDSLibrary.CheckIBLoaded();
            FHandle = Marshal.AllocHGlobal(IntPtr.Size);
            Marshal.WriteIntPtr(FHandle, IntPtr.Zero);
            FDBParams = new TStringList();
            FInternalTransaction = new TIBTransaction(null);
            FInternalTransaction.Params.Add("read_committed");
            FInternalTransaction.Params.Add("rec_version");
            FInternalTransaction.Params.Add("nowait");
            FInternalTransaction.DefaultDatabase = this;
        }

        public TIBDatabase() : this(null) { }

        /// <summary>
        /// FDisposed makes a second call do nothing. Each SQL object detaches itself in
        /// DoDatabaseFree, and each transaction unlinks this database, so both loops walk ToArray
        /// copies of lists that shrink as they run. The cell is freed last and FHandle is zeroed,
        /// so Connected reads false afterwards.
        /// </summary>
        public override void Dispose()
        {
            if (FDisposed) return;
            FDisposed = true;
            base.Dispose();
            if (FSchema != null) FSchema.Free();
            foreach (TIBBase obj in FSQLObjects.ToArray()) obj.DoDatabaseFree();
            foreach (TIBTransaction tr in FTransactions.ToArray()) tr.RemoveDatabase(tr.FindDatabase(this));
            FInternalTransaction.Dispose();
            FDBParams.Free();
            Marshal.FreeHGlobal(FHandle);
            FHandle = IntPtr.Zero;
        }

        /// <summary>
        /// Checks the pointer first, because reading through a freed, zeroed FHandle would fault.
        /// </summary>
        protected internal override bool GetConnected() => FHandle != IntPtr.Zero && Marshal.ReadIntPtr(FHandle) != IntPtr.Zero;

        protected internal override void DoConnect()
        {
            CheckInactive();
            CheckDatabaseName();
            string dpb = null;
            short dpbLength = 0;
            // Fills dpb and dpbLength from the lines of Params.
            Elrevia.Vcl.IBDatabase.Unit.GenerateDPB(FDBParams, ref dpb, ref dpbLength);
            IntPtr name = AnsiBuffer(FDBName), block = AnsiBuffer(dpb);
            try
            {
                // RaiseError is false, so a positive code comes back here. The cell is zeroed
                // before the error is reported, so a failed attach never leaves Connected true.
                // The finally block frees both buffers on either path.
                if (Call(FGDSLibrary.isc_attach_database(Elrevia.Vcl.IB.Unit.StatusVector(), (short)FDBName.Length, name, FHandle, dpbLength, block), false) > 0)
                {
                    Marshal.WriteIntPtr(FHandle, IntPtr.Zero);
                    Elrevia.Vcl.IB.Unit.IBDataBaseError();
                }
            }
            finally
            {
                Marshal.FreeHGlobal(name);
                Marshal.FreeHGlobal(block);
            }
            // Dialect example: a connect requesting 3 against a file reporting 1 sets
            // FDBSQLDialect to 1 and FSQLDialect to 1. A request for 1 against 3 stays 1.
            FDBSQLDialect = GetDBSQLDialect();
            if (FSQLDialect > FDBSQLDialect) FSQLDialect = FDBSQLDialect;
            Elrevia.Vcl.IBSQLMonitor.Unit.MonitorHook()?.DBConnect(this);
        }

        /// <summary>
        /// Order matters. SQL objects are told while the attachment still works, open transactions
        /// are rolled back, and the schema's nodes are released before the detach. The cell is
        /// zeroed only after the detach call returns without an error.
        /// </summary>
        protected internal override void DoDisconnect()
        {
            if (!Connected) return;
            foreach (TIBBase obj in FSQLObjects.ToArray()) obj.DoBeforeDatabaseDisconnect();
            foreach (TIBTransaction tr in FTransactions.ToArray())
                if (tr.InTransaction) tr.Rollback();
            if (FInternalTransaction.InTransaction) FInternalTransaction.Rollback();
            if (FSchema != null) FSchema.FreeNodes();
            Call(FGDSLibrary.isc_detach_database(Elrevia.Vcl.IB.Unit.StatusVector(), FHandle), true);
            Marshal.WriteIntPtr(FHandle, IntPtr.Zero);
            Elrevia.Vcl.IBSQLMonitor.Unit.MonitorHook()?.DBDisconnect(this);
        }

        /// <summary>
        /// Creates the database file DatabaseName with the clauses in Params (USER, PASSWORD,
        /// PAGE_SIZE, DEFAULT CHARACTER SET ...) and stays attached to it.
        /// </summary>
        public void CreateDatabase()
        {
            CheckInactive();
            CheckDatabaseName();
            // Single quotes in the name are doubled: O'Hara becomes 'O''Hara'. The lines of Params
            // are joined with line breaks turned into spaces, so each line becomes a clause of the
            // one statement.
            string sql = "CREATE DATABASE '" + FDBName.Replace("'", "''") + "' " + FDBParams.Text.Replace("\r", " ").Replace("\n", " ");
            // The transaction cell is zeroed because the statement runs with no transaction.
            // FHandle is passed as the database cell, which the library fills with the new
            // attachment.
            IntPtr tr = Marshal.AllocHGlobal(IntPtr.Size), text = AnsiBuffer(sql);
            try
            {
                Marshal.WriteIntPtr(tr, IntPtr.Zero);
                Call(FGDSLibrary.isc_dsql_execute_immediate(Elrevia.Vcl.IB.Unit.StatusVector(), FHandle, tr, 0, text, (ushort)FSQLDialect, IntPtr.Zero), true);
            }
            finally
            {
                Marshal.FreeHGlobal(tr);
                Marshal.FreeHGlobal(text);
            }
            // Reading the dialect only works once the creation has attached to the new file.
            FDBSQLDialect = GetDBSQLDialect();
        }

        /// <summary>Drops the attached database, deleting its file.</summary>
        public void DropDatabase()
        {
            // Objects are notified before the drop, while the attachment still exists. The cell is
            // zeroed only if the drop raised no error.
            CheckActive();
            foreach (TIBBase obj in FSQLObjects.ToArray()) obj.DoBeforeDatabaseDisconnect();
            Call(FGDSLibrary.isc_drop_database(Elrevia.Vcl.IB.Unit.StatusVector(), FHandle), true);
            Marshal.WriteIntPtr(FHandle, IntPtr.Zero);
        }

        /// <summary>True when the attachment answers an information request.</summary>
        public bool TestConnected()
        {
            // The dialect query is a round trip to the server. Only EIBError is turned into false;
            // any other exception still propagates.
            if (!Connected) return false;
            try
            {
                GetDBSQLDialect();
                return true;
            }
            catch (EIBError)
            {
                return false;
            }
        }

        /// <summary>
        /// Only positive codes count as errors. With RaiseError false the code is handed back for
        /// the caller to judge.
        /// </summary>
        public int Call(int ErrCode, bool RaiseError)
        {
            if (RaiseError && ErrCode > 0) Elrevia.Vcl.IB.Unit.IBDataBaseError();
            return ErrCode;
        }

        public void CheckActive()
        {
            if (!Connected) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeDatabaseClosed, null);
        }

        public void CheckInactive()
        {
            if (Connected) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeDatabaseOpen, null);
        }

        public void CheckDatabaseName()
        {
            // A name that is null, empty or only whitespace counts as missing.
            if (string.IsNullOrEmpty(FDBName?.Trim())) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeDatabaseNameMissing, null);
        }

        /// <summary>The SQL dialect the database file was created with (isc_info_db_sql_dialect).</summary>
        internal int GetDBSQLDialect()
        {
            // The request is two bytes, the dialect item and isc_info_end. The reply buffer holds
            // 32 bytes.
            IntPtr items = Marshal.AllocHGlobal(2), buffer = Marshal.AllocHGlobal(32);
            try
            {
                Marshal.WriteByte(items, 0, Header.isc_info_db_sql_dialect);
                Marshal.WriteByte(items, 1, Header.isc_info_end);
                Call(FGDSLibrary.isc_database_info(Elrevia.Vcl.IB.Unit.StatusVector(), FHandle, 2, items, 32, buffer), true);
                // The reply reads as item byte, two-byte little-endian length, then a value of
                // that length; bytes item,1,0,3 give len 1 and dialect 3. A reply starting with
                // any other item is taken as dialect 1.
                if (Marshal.ReadByte(buffer) != Header.isc_info_db_sql_dialect) return 1;
                short len = (short)FGDSLibrary.isc_vax_integer(buffer + 1, 2);
                return FGDSLibrary.isc_vax_integer(buffer + 3, len);
            }
            finally
            {
                Marshal.FreeHGlobal(items);
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>An unmanaged copy of a string whose characters are bytes (names, parameter blocks).</summary>
        internal static IntPtr AnsiBuffer(string Value)
        {
            // Null becomes empty. Each char is cut to its low byte, so only chars up to 255
            // survive intact. A zero terminator follows, and the caller must free the buffer with
            // FreeHGlobal.
            Value = Value ?? "";
            IntPtr p = Marshal.AllocHGlobal(Value.Length + 1);
            for (int i = 0; i < Value.Length; i++) Marshal.WriteByte(p, i, (byte)Value[i]);
            Marshal.WriteByte(p, Value.Length, 0);
            return p;
        }

        /// <summary>Whether Field is part of Relation's primary key (read once per relation through TSchema).</summary>
        public bool In_Key(string Relation, string Field)
        {
            // The same TSchema serves every later lookup. Dispose frees it, and a disconnect
            // releases only its nodes.
            if (FSchema == null) FSchema = new TSchema(this);
            return FSchema.In_Key(Relation, Field);
        }

        public bool Has_DEFAULT_VALUE(string Relation, string Field)
        {
            if (FSchema == null) FSchema = new TSchema(this);
            return FSchema.Has_DEFAULT_VALUE(Relation, Field);
        }

        public bool Has_COMPUTED_BLR(string Relation, string Field)
        {
            if (FSchema == null) FSchema = new TSchema(this);
            return FSchema.Has_COMPUTED_BLR(Relation, Field);
        }

        /// <summary>
        /// Adding a transaction already in the list returns its existing index instead of adding it
        /// again.
        /// </summary>
        public int AddTransaction(TIBTransaction TR)
        {
            int i = FTransactions.IndexOf(TR);
            if (i >= 0) return i;
            FTransactions.Add(TR);
            return FTransactions.Count - 1;
        }

        /// <summary>
        /// Out-of-range indexes are ignored, so passing FindTransaction's -1 does nothing. Removing
        /// the default transaction clears DefaultTransaction.
        /// </summary>
        public void RemoveTransaction(int Idx)
        {
            if (Idx < 0 || Idx >= FTransactions.Count) return;
            TIBTransaction tr = FTransactions[Idx];
            FTransactions.RemoveAt(Idx);
            if (tr == FDefaultTransaction) FDefaultTransaction = null;
        }

        public int FindTransaction(TIBTransaction TR) => FTransactions.IndexOf(TR);

        internal int AddSQLObject(TIBBase ds)
        {
            FSQLObjects.Add(ds);
            return FSQLObjects.Count - 1;
        }

        internal void RemoveSQLObject(TIBBase ds) => FSQLObjects.Remove(ds);

        protected internal void SetDatabaseName(string Value)
        {
            // Renaming is allowed only while disconnected.
            CheckInactive();
            FDBName = Value ?? "";
        }

        /// <summary>
        /// A transaction that does not yet include this database is linked through its AddDatabase,
        /// which also adds it to FTransactions. That call fails if the transaction is running.
        /// </summary>
        protected internal void SetDefaultTransaction(TIBTransaction Value)
        {
            if (FDefaultTransaction == Value) return;
            if (Value != null && FindTransaction(Value) < 0) Value.AddDatabase(this);
            FDefaultTransaction = Value;
        }

        public string DatabaseName { get => FDBName; set => SetDatabaseName(value); }
        public TStrings Params { get => FDBParams; set => FDBParams.Assign(value); }
        [Browsable(false)] public IntPtr Handle => FHandle;
        /// <summary>
        /// The value is not checked here; it is lowered only on the next connect.
        /// </summary>
        public int SQLDialect { get => FSQLDialect; set => FSQLDialect = value; }
        [Browsable(false)] public int DBSQLDialect => FDBSQLDialect;
        public TTraceFlags TraceFlags { get => FTraceFlags; set => FTraceFlags = value; }
        public TIBTransaction DefaultTransaction { get => FDefaultTransaction; set => SetDefaultTransaction(value); }
        [Browsable(false)] public TIBTransaction InternalTransaction => FInternalTransaction;
        [Browsable(false)] public int TransactionCount => FTransactions.Count;
        /// <summary>
        /// An index outside 0..TransactionCount-1 throws from the List indexer.
        /// </summary>
        [Browsable(false)] public TIBTransaction get_Transactions(int Index) => FTransactions[Index];

        static TIBDatabase()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
