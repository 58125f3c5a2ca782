/*
 * Runs one transaction handle across every database in FDatabases. Starting opens any closed
 * database, builds one parameter block from Params and hands the library one TEB entry per
 * database. Ending tells the registered TIBBase objects (unless retaining), calls the matching
 * commit or rollback routine, reports to the monitor hook if one exists, and zeroes the handle
 * cell unless retaining. Database membership is kept two-sided with each TIBDatabase's transaction
 * list. Disposal ends an open transaction with DefaultAction first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBHeader;
using Elrevia.Vcl.IBIntf;
using Elrevia.Vcl.IBSQLMonitor;

namespace Elrevia.Vcl.IBDatabase
{
    /// <summary>
    /// A transaction over one or more databases: started with the parameter block made from Params,
    /// ended by commit or rollback (each also in its retaining form, which keeps the context open).
    /// The statements working in it are told before and after it ends.
    /// </summary>
    public class TIBTransaction : Component
    {
        /// <summary>
        /// Pointer to an unmanaged cell holding the transaction handle. Zero in the cell means no
        /// transaction is running.
        /// </summary>
        internal IntPtr FHandle;
        internal TStrings FTRParams;
        internal TIBDatabase FDefaultDatabase;
        /// <summary>
        /// The action used when Active is set to false, or when the object is disposed while a
        /// transaction is running.
        /// </summary>
        internal TTransactionAction FDefaultAction = TTransactionAction.TACommit;
        internal readonly List<TIBDatabase> FDatabases = new List<TIBDatabase>();
        internal readonly List<TIBBase> FSQLObjects = new List<TIBBase>();
        internal IGDSLibrary FGDSLibrary;
        internal bool FDisposed;

        public TIBTransaction(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            FGDSLibrary = Elrevia.Vcl.IBIntf.Unit.GetGDSLibrary();
            FHandle = Marshal.AllocHGlobal(IntPtr.Size);
            Marshal.WriteIntPtr(FHandle, IntPtr.Zero);
            FTRParams = new TStringList();
        }

        public TIBTransaction() : this(null) { }

        /// <summary>
        /// An open transaction is ended first, while the databases and objects are still linked.
        /// Objects drop this transaction in DoTransactionFree, so the loop walks a copy. The cell
        /// is freed last and FHandle is zeroed, so InTransaction reads false afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && !FDisposed)
            {
                FDisposed = true;
                if (InTransaction) EndTransaction(FDefaultAction);
                foreach (TIBBase obj in FSQLObjects.ToArray()) obj.DoTransactionFree();
                RemoveDatabases();
                FTRParams.Free();
                Marshal.FreeHGlobal(FHandle);
                FHandle = IntPtr.Zero;
            }
            base.Dispose(disposing);
        }

        public void Free() => Dispose();

        public string Name { get => TComponentHelper.get_Name(this); set => TComponentHelper.SetName(this, value); }

        public int Call(int ErrCode, bool RaiseError)
        {
            if (RaiseError && ErrCode > 0) Elrevia.Vcl.IB.Unit.IBDataBaseError();
            return ErrCode;
        }

        /// <summary>
        /// The null check guards against reading through the freed pointer after disposal.
        /// </summary>
        public bool InTransaction => FHandle != IntPtr.Zero && Marshal.ReadIntPtr(FHandle) != IntPtr.Zero;

        public void CheckInTransaction()
        {
            if (!InTransaction) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeNotInTransaction, null);
        }

        public void CheckNotInTransaction()
        {
            if (InTransaction) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInTransaction, null);
        }

        public void CheckDatabasesInList()
        {
            if (FDatabases.Count == 0) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeNoDatabasesInTransaction, null);
        }

        /// <summary>Starts the transaction on every database in the list, each with the block made from Params.</summary>
        public void StartTransaction()
        {
            // Any database that is not connected is opened first, so its handle cell is valid when
            // it goes into the TEB array.
            CheckNotInTransaction();
            CheckDatabasesInList();
            foreach (TIBDatabase db in FDatabases)
                if (!db.Connected) db.Open();
            string tpb = null;
            short tpbLength = 0;
            Elrevia.Vcl.IBDatabase.Unit.GenerateTPB(FTRParams, ref tpb, ref tpbLength);
            // One TISC_TEB per database, all pointing to the same block. Two databases use
            // 2*tebSize bytes. An empty block is passed as a null address with length 0.
            int tebSize = Marshal.SizeOf(typeof(TISC_TEB));
            IntPtr block = TIBDatabase.AnsiBuffer(tpb), teb = Marshal.AllocHGlobal(tebSize * FDatabases.Count);
            try
            {
                for (int i = 0; i < FDatabases.Count; i++)
                {
                    TISC_TEB entry = new TISC_TEB { db_handle = FDatabases[i].Handle, tpb_length = tpbLength, tpb_address = tpbLength > 0 ? block : IntPtr.Zero };
                    Marshal.StructureToPtr(entry, teb + i * tebSize, false);
                }
                // The entry count is narrowed to short for the call.
                Call(FGDSLibrary.isc_start_multiple(Elrevia.Vcl.IB.Unit.StatusVector(), FHandle, (short)FDatabases.Count, teb), true);
            }
            finally
            {
                // Both buffers are freed whether the start succeeded or raised.
                Marshal.FreeHGlobal(block);
                Marshal.FreeHGlobal(teb);
            }
            Elrevia.Vcl.IBSQLMonitor.Unit.MonitorHook()?.TRStart(this);
        }

        /// <summary>Ends the transaction as Action says; the statements working in it are told before and after.</summary>
        public void EndTransaction(TTransactionAction Action)
        {
            CheckInTransaction();
            // A retaining end keeps the same context open, so objects are not told and the handle
            // is kept.
            bool retaining = Action == TTransactionAction.TACommitRetaining || Action == TTransactionAction.TARollbackRetaining;
            if (!retaining)
                foreach (TIBBase obj in FSQLObjects.ToArray()) obj.DoBeforeTransactionEnd();
            IntPtr status = Elrevia.Vcl.IB.Unit.StatusVector();
            IIBSQLMonitorHook hook = Elrevia.Vcl.IBSQLMonitor.Unit.MonitorHook();
            switch (Action)
            {
                case TTransactionAction.TACommit:
                    Call(FGDSLibrary.isc_commit_transaction(status, FHandle), true);
                    hook?.TRCommit(this);
                    break;
                case TTransactionAction.TARollback:
                    Call(FGDSLibrary.isc_rollback_transaction(status, FHandle), true);
                    hook?.TRRollback(this);
                    break;
                case TTransactionAction.TACommitRetaining:
                    Call(FGDSLibrary.isc_commit_retaining(status, FHandle), true);
                    hook?.TRCommitRetaining(this);
                    break;
                case TTransactionAction.TARollbackRetaining:
                    Call(FGDSLibrary.isc_rollback_retaining(status, FHandle), true);
                    hook?.TRRollbackRetaining(this);
                    break;
            }
            // Zeroing the cell is what makes InTransaction false. If the library call raised, the
            // cell keeps its handle even though objects were already told.
            if (!retaining)
                Marshal.WriteIntPtr(FHandle, IntPtr.Zero);
        }

        public void Commit() => EndTransaction(TTransactionAction.TACommit);
        public void CommitRetaining() => EndTransaction(TTransactionAction.TACommitRetaining);
        public void Rollback() => EndTransaction(TTransactionAction.TARollback);

        /// <summary>
        /// A database already in the list is returned before the running check, so re-adding one is
        /// allowed mid-transaction. A new database needs the transaction to be stopped. The first
        /// database added becomes DefaultDatabase.
        /// </summary>
        public int AddDatabase(TIBDatabase db)
        {
            int i = FDatabases.IndexOf(db);
            if (i >= 0) return i;
            CheckNotInTransaction();
            FDatabases.Add(db);
            db.AddTransaction(this);
            if (FDefaultDatabase == null) FDefaultDatabase = db;
            return FDatabases.Count - 1;
        }

        /// <summary>
        /// Out-of-range indexes are ignored. Both sides are unlinked, and DefaultDatabase is
        /// cleared if it was the removed database.
        /// </summary>
        public void RemoveDatabase(int Idx)
        {
            if (Idx < 0 || Idx >= FDatabases.Count) return;
            TIBDatabase db = FDatabases[Idx];
            FDatabases.RemoveAt(Idx);
            db.RemoveTransaction(db.FindTransaction(this));
            if (db == FDefaultDatabase) FDefaultDatabase = null;
        }

        /// <summary>
        /// Removing from the end keeps the remaining indexes valid.
        /// </summary>
        public void RemoveDatabases()
        {
            while (FDatabases.Count > 0) RemoveDatabase(FDatabases.Count - 1);
        }

        public int FindDatabase(TIBDatabase db) => FDatabases.IndexOf(db);

        internal int AddSQLObject(TIBBase ds)
        {
            FSQLObjects.Add(ds);
            return FSQLObjects.Count - 1;
        }

        internal void RemoveSQLObject(TIBBase ds) => FSQLObjects.Remove(ds);

        /// <summary>
        /// AddDatabase may set the default itself, and the assignment that follows confirms it.
        /// Null clears the default but leaves the old database in the list.
        /// </summary>
        protected internal void SetDefaultDatabase(TIBDatabase Value)
        {
            if (FDefaultDatabase == Value) return;
            if (Value != null) AddDatabase(Value);
            FDefaultDatabase = Value;
        }

        /// <summary>
        /// Only a change of state acts: true starts a transaction, and false ends one with
        /// FDefaultAction.
        /// </summary>
        protected internal void SetActive(bool Value)
        {
            if (Value && !InTransaction) StartTransaction();
            else if (!Value && InTransaction) EndTransaction(FDefaultAction);
        }

        [Browsable(false)] public IntPtr Handle => FHandle;
        public bool Active { get => InTransaction; set => SetActive(value); }
        public TStrings Params { get => FTRParams; set => FTRParams.Assign(value); }
        public TIBDatabase DefaultDatabase { get => FDefaultDatabase; set => SetDefaultDatabase(value); }

        static TIBTransaction()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
