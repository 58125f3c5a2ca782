/*
 * Pools open TIBDatabase connections to one database, with every method that changes the pool
 * holding a lock on FPool. FPool holds each connection opened, in opening order, and FBusy the
 * ones now lent, so a connection is free when it is in FPool but not in FBusy. Connect is the only
 * place connections are opened and added. Init and GetConnection call it; ReleaseConnection only
 * takes a connection out of FBusy, and Close empties both. Each step is reported through OnLog.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;

namespace Elrevia.Vcl.IBConnectionBroker
{
    /// <summary>
    /// A pool of connections to one database: Init opens InitConnections of them, GetConnection
    /// lends a free one (opening another up to MaxConnections), ReleaseConnection takes it back.
    /// What it does goes to OnLog.
    /// </summary>
    public class TIBConnectionBroker : Component
    {
        internal string FDatabaseName = "";
        internal readonly TStrings FParams = new TStringList();
        /// <summary>
        /// InitConnections is the count Init opens up front; MaxConnections is the pool size at
        /// which GetConnection stops opening more.
        /// </summary>
        internal int FInitConnections = 1, FMaxConnections = 10;
        internal readonly List<TIBDatabase> FPool = new List<TIBDatabase>();
        /// <summary>
        /// Subset of FPool now lent, so AvailableConnections is FPool.Count minus FBusy.Count.
        /// </summary>
        internal readonly HashSet<TIBDatabase> FBusy = new HashSet<TIBDatabase>();
        internal TIBConnectionBrokerLogEvent FOnLog;

        public TIBConnectionBroker(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the broker closes and disposes every pooled connection, lent ones
            // included.
            if (disposing) Close();
            base.Dispose(disposing);
        }

        void Log(string Message) => FOnLog?.Invoke(this, Message);

        /// <summary>
        /// Opens before adding, so an Open that throws leaves FPool unchanged; the logged number is
        /// the new pool size, so the third connection opened logs "Opened connection 3".
        /// </summary>
        TIBDatabase Connect()
        {
            TIBDatabase db = new TIBDatabase(null) { DatabaseName = FDatabaseName };
            db.Params.Assign(FParams);
            db.Open();
            FPool.Add(db);
            Log("Opened connection " + FPool.Count + " to " + FDatabaseName);
            return db;
        }

        /// <summary>Opens the first InitConnections connections.</summary>
        public void Init()
        {
            lock (FPool)
                while (FPool.Count < FInitConnections) Connect();
        }

        /// <summary>A free connection, now lent; a new one when all are lent and the pool may grow.</summary>
        public TIBDatabase GetConnection()
        {
            lock (FPool)
            {
                // The first free connection in pool order is reused before any new one is opened.
                TIBDatabase db = FPool.Find(d => !FBusy.Contains(d));
                if (db == null)
                {
                    // IBError always throws, so with MaxConnections 2 and both lent, a third call
                    // raises ibxeNotPermitted and Connect is not reached.
                    if (FPool.Count >= FMaxConnections) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeNotPermitted, null);
                    db = Connect();
                }
                // A pooled connection may have dropped since its last use; it is closed if still
                // marked connected and then opened again before it is lent.
                if (!db.TestConnected())
                {
                    Log("Reconnected a lost connection");
                    if (db.Connected) db.Close();
                    db.Open();
                }
                FBusy.Add(db);
                Log("Lent connection " + (FPool.IndexOf(db) + 1));
                return db;
            }
        }

        /// <summary>Takes a lent connection back; its open transactions are rolled back.</summary>
        public void ReleaseConnection(TIBDatabase DB)
        {
            lock (FPool)
            {
                // A connection that is not lent, or was already released, is ignored.
                if (!FBusy.Remove(DB)) return;
                // The next borrower gets the connection with none of its transactions still open.
                for (int i = 0; i < DB.TransactionCount; i++)
                    if (DB.get_Transactions(i).InTransaction) DB.get_Transactions(i).Rollback();
                Log("Released connection " + (FPool.IndexOf(DB) + 1));
            }
        }

        /// <summary>Closes every connection of the pool.</summary>
        public void Close()
        {
            lock (FPool)
            {
                foreach (TIBDatabase db in FPool)
                {
                    if (db.Connected) db.Close();
                    db.Dispose();
                }
                // The count is logged before Clear; lent connections are closed as well and
                // dropped from FBusy.
                if (FPool.Count > 0) Log("Closed " + FPool.Count + " connections");
                FPool.Clear();
                FBusy.Clear();
            }
        }

        public string DatabaseName { get => FDatabaseName; set => FDatabaseName = value ?? ""; }
        public TStrings Params { get => FParams; set => FParams.Assign(value); }
        public int InitConnections { get => FInitConnections; set => FInitConnections = value; }
        public int MaxConnections { get => FMaxConnections; set => FMaxConnections = value; }
        [Browsable(false)] public int AvailableConnections => FPool.Count - FBusy.Count;
        public TIBConnectionBrokerLogEvent OnLog { get => FOnLog; set => FOnLog = value; }

        static TIBConnectionBroker()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
