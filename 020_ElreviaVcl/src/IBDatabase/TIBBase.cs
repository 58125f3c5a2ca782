/*
 * Holds an owner plus a database and a transaction, and keeps both sides' registration lists in
 * step. Setting either reference unregisters this object from the old one and registers it with
 * the new one. Setting a database while no transaction is set also adopts that database's
 * DefaultTransaction, and setting a transaction while no database is set adopts its
 * DefaultDatabase. The database and the transaction call the Do methods to notify before a
 * disconnect or a transaction end, and when they are freed; freeing clears the reference. The
 * handles read as zero while nothing is assigned.
 */
using System;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;

namespace Elrevia.Vcl.IBDatabase
{
    /// <summary>
    /// What every statement, blob stream and data set holds of its connection: the database and the
    /// transaction it works in, their handles, and the notices they send it before a disconnect or
    /// the end of a transaction, and when either is freed.
    /// </summary>
    public class TIBBase
    {
        internal object FOwner;
        internal TIBDatabase FDatabase;
        internal TIBTransaction FTransaction;

        public TNotifyEvent BeforeDatabaseDisconnect;
        public TNotifyEvent OnDatabaseFree;
        public TNotifyEvent BeforeTransactionEnd;

        public TIBBase(object AOwner)
        {
            FOwner = AOwner;
        }

        public void Free()
        {
            SetDatabase(null);
            SetTransaction(null);
        }

        /// <summary>
        /// The equality check keeps AddSQLObject, which does not skip duplicates, from listing this
        /// object twice. The call into SetTransaction cannot come back here, because FDatabase is
        /// already set by then.
        /// </summary>
        protected internal virtual void SetDatabase(TIBDatabase Value)
        {
            if (FDatabase == Value) return;
            if (FDatabase != null) FDatabase.RemoveSQLObject(this);
            FDatabase = Value;
            if (Value != null)
            {
                Value.AddSQLObject(this);
                if (FTransaction == null) SetTransaction(Value.DefaultTransaction);
            }
        }

        /// <summary>
        /// Mirror of SetDatabase. Adopting the transaction's DefaultDatabase cannot recurse,
        /// because FTransaction is assigned before that call.
        /// </summary>
        protected internal virtual void SetTransaction(TIBTransaction Value)
        {
            if (FTransaction == Value) return;
            if (FTransaction != null) FTransaction.RemoveSQLObject(this);
            FTransaction = Value;
            if (Value != null)
            {
                Value.AddSQLObject(this);
                if (FDatabase == null) SetDatabase(Value.DefaultDatabase);
            }
        }

        /// <summary>
        /// Requires an assigned database and then a connected one; CheckActive reports
        /// ibxeDatabaseClosed otherwise.
        /// </summary>
        public void CheckDatabase()
        {
            if (FDatabase == null) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeDatabaseNotAssigned, null);
            FDatabase.CheckActive();
        }

        public void CheckTransaction()
        {
            if (FTransaction == null) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeTransactionNotAssigned, null);
            FTransaction.CheckInTransaction();
        }

        protected internal virtual void DoBeforeDatabaseDisconnect() => BeforeDatabaseDisconnect?.Invoke(this);
        /// <summary>
        /// The event runs while Database still names the database being freed. Only after that is
        /// this object detached from it, and the transaction is left as it was.
        /// </summary>
        protected internal virtual void DoDatabaseFree()
        {
            OnDatabaseFree?.Invoke(this);
            SetDatabase(null);
        }
        protected internal virtual void DoBeforeTransactionEnd() => BeforeTransactionEnd?.Invoke(this);
        /// <summary>
        /// A freed transaction raises no event; the object just unregisters and drops the
        /// reference.
        /// </summary>
        protected internal virtual void DoTransactionFree() => SetTransaction(null);

        public object Owner => FOwner;
        public TIBDatabase Database { get => FDatabase; set => SetDatabase(value); }
        public TIBTransaction Transaction { get => FTransaction; set => SetTransaction(value); }
        /// <summary>
        /// This is the address of the database's unmanaged cell, not the attachment handle itself,
        /// and it is zero when no database is set.
        /// </summary>
        public IntPtr DBHandle => FDatabase == null ? IntPtr.Zero : FDatabase.Handle;
        public IntPtr TRHandle => FTransaction == null ? IntPtr.Zero : FTransaction.Handle;

        /// <summary>
        /// Runs the static constructor of Unit before any member of this class is used.
        /// </summary>
        static TIBBase()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
