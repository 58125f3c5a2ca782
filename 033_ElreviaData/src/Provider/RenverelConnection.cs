/*
 * Opens a database session through a driver assembly chosen at run time. It keeps the resulting
 * ISQLConnection, which commands, metadata and resolvers reach through SQLConnection once State is
 * Open. The connection string and the options are parsed again on each use into a
 * NameValueCollection by RenverelConnectionString.Split. One current RenverelTransaction is
 * tracked: Close rolls it back, and Commit or Rollback on the transaction clear it before calling
 * the driver with the transaction's id.
 */
namespace Elrevia.Data.Provider
{
	using System;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Data;
	using System.Reflection;
	using Elrevia.Data.Common;
	using Elrevia.Data.Schema;

	/// <summary>
	/// The provider's connection. Open loads the driver assembly the connection string names,
	/// creates its ISQLConnection, hands it the options and connects; everything else runs
	/// through that driver connection.
	/// </summary>
	public class RenverelConnection : Component, IDbConnection, ICloneable
	{
		private string connectionString = "";
		private string connectionOptions = "";
		private ISQLConnection sqlConnection;
		private ConnectionState state = ConnectionState.Closed;
		private RenverelTransaction transaction;
		private int transactionId;

		public RenverelConnection() {}

		public RenverelConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public RenverelConnection(string connectionString, string connectionOptions)
		{
			ConnectionString = connectionString;
			ConnectionOptions = connectionOptions;
		}

		/// <summary>
		/// "assembly=...;provider=...;vendorclient=...;database=...;username=...;password=...",
		/// as a driver's RenverelConnectionString gives it.
		/// </summary>
		[Category("Connection")]
		public string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value == null ? "" : value; }
		}

		/// <summary>
		/// The driver's own options, "name=value;...", handed to ISQLConnection.SetOptions.
		/// BlobSize, in kilobytes, caps what a reader fetches of one blob.
		/// </summary>
		[Category("Connection")]
		public string ConnectionOptions
		{
			get { return connectionOptions; }
			set { connectionOptions = value == null ? "" : value; }
		}

		private string Item(string s, string key)
		{
			NameValueCollection d = new NameValueCollection();
			RenverelConnectionString.Split(s, d);
			// A missing key gives the empty string; NameValueCollection compares keys without
			// regard to case by default, so "database=" and "Database=" both match.
			return d[key] == null ? "" : d[key];
		}

		public int ConnectionTimeout
		{
			get { return 0; }
		}

		public string Database
		{
			get { return Item(connectionString, "Database"); }
		}

		internal int BlobSize
		{
			get
			{
				string s = Item(connectionOptions, "BlobSize");
				if (s == "") s = Item(connectionOptions, "Blob Size");
				// Both spellings are accepted; "BlobSize=64" gives 64, no entry gives 0, and a
				// non-numeric value makes Convert.ToInt32 throw.
				return s == "" ? 0 : Convert.ToInt32(s);
			}
		}

		[Browsable(false)]
		public ConnectionState State
		{
			get { return state; }
		}

		internal ISQLConnection SQLConnection
		{
			get
			{
				// Every path to the driver goes through here, so any command, metadata or
				// transaction call on a closed connection fails with the ConnectionClosed message.
				if (state != ConnectionState.Open)
					throw new RenverelException(RenverelResources.GetString("ConnectionClosed"));
				return sqlConnection;
			}
		}

		internal RenverelTransaction Transaction
		{
			get { return transaction; }
			set { transaction = value; }
		}

		private ISQLConnection CreateDriver()
		{
			string name = Item(connectionString, "Assembly");
			Assembly assembly = Assembly.Load(name);
			// Of the types in the order GetTypes returns them, the first concrete class that
			// implements ISQLConnection is created through its public parameterless constructor.
			foreach (Type t in assembly.GetTypes())
				if (t.IsClass && !t.IsAbstract && typeof(ISQLConnection).IsAssignableFrom(t))
					return (ISQLConnection)Activator.CreateInstance(t);
			throw new RenverelException(String.Format(RenverelResources.GetString("DriverNotFound"), name));
		}

		public void Open()
		{
			if (state == ConnectionState.Open) return;
			ISQLConnection conn = CreateDriver();
			conn.SetOptions(connectionOptions);
			// Options reach the driver before Connect, and the credentials and host are read from
			// the connection string.
			int status = conn.Connect(Database, Item(connectionString, "UserName"), Item(connectionString, "Password"), Item(connectionString, "HostName"));
			if (status != RenverelErrorCode.RENVEREL_SOK)
			{
				try
				{
					// RenverelCheck always throws for a failing status, so the finally block frees
					// the driver and the fields below are never set; State stays Closed.
					RenverelErrorCode.RenverelCheck(conn, status);
				}
				finally
				{
					conn.FreeConnect();
				}
			}
			sqlConnection = conn;
			state = ConnectionState.Open;
		}

		public void Close()
		{
			if (state != ConnectionState.Open) return;
			// An open transaction is rolled back before the disconnect; Rollback clears the
			// Transaction property first.
			if (transaction != null)
				transaction.Rollback();
			sqlConnection.Disconnect();
			sqlConnection.FreeConnect();
			sqlConnection = null;
			state = ConnectionState.Closed;
		}

		public RenverelTransaction BeginTransaction()
		{
			return BeginTransaction(IsolationLevel.ReadCommitted);
		}

		public RenverelTransaction BeginTransaction(IsolationLevel level)
		{
			// Ids count up from 1 for each connection object, and the counter advances even when
			// the driver refuses to begin.
			int id = ++transactionId;
			RenverelErrorCode.RenverelCheck(SQLConnection, SQLConnection.BeginTransaction(id, (int)level));
			// Only the newest transaction is kept, so only that one is rolled back by Close.
			transaction = new RenverelTransaction(this, id, level);
			return transaction;
		}

		IDbTransaction IDbConnection.BeginTransaction()
		{
			return BeginTransaction();
		}

		IDbTransaction IDbConnection.BeginTransaction(IsolationLevel level)
		{
			return BeginTransaction(level);
		}

		public void ChangeDatabase(string database)
		{
			// The driver switches first, using the stored credentials; the Database entry of the
			// connection string is rewritten only on success, and Database then reports the new
			// name.
			RenverelErrorCode.RenverelCheck(SQLConnection, SQLConnection.ChangeDatabase(database, Item(connectionString, "UserName"), Item(connectionString, "Password"), true));
			NameValueCollection d = new NameValueCollection();
			RenverelConnectionString.Split(connectionString, d);
			d["Database"] = database;
			connectionString = RenverelConnectionString.Join(d);
		}

		public RenverelCommand CreateCommand()
		{
			return new RenverelCommand("", this);
		}

		IDbCommand IDbConnection.CreateCommand()
		{
			return CreateCommand();
		}

		public ISQLMetaData GetMetaData()
		{
			return SQLConnection.GetMetaData();
		}

		public ISQLResolver GetResolver()
		{
			return SQLConnection.GetResolver();
		}

		public object Clone()
		{
			// The copy is a new, closed connection with the same strings; it shares neither the
			// driver connection nor the transaction.
			return new RenverelConnection(connectionString, connectionOptions);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) Close();
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// A transaction of a RenverelConnection, committed or rolled back through the driver under
	/// its id.
	/// </summary>
	public class RenverelTransaction : MarshalByRefObject, IDbTransaction
	{
		private RenverelConnection connection;
		private int id;
		private IsolationLevel level;

		internal RenverelTransaction(RenverelConnection connection, int id, IsolationLevel level)
		{
			this.connection = connection;
			this.id = id;
			this.level = level;
		}

		public RenverelConnection Connection
		{
			get { return connection; }
		}

		IDbConnection IDbTransaction.Connection
		{
			get { return connection; }
		}

		public IsolationLevel IsolationLevel
		{
			get { return level; }
		}

		public void Commit()
		{
			ISQLConnection conn = connection.SQLConnection;
			// SQLConnection is read first, so on a closed connection this throws and the
			// transaction stays recorded; otherwise it is cleared, even if the driver then reports
			// a failure.
			connection.Transaction = null;
			RenverelErrorCode.RenverelCheck(conn, conn.Commit(id));
		}

		public void Rollback()
		{
			ISQLConnection conn = connection.SQLConnection;
			connection.Transaction = null;
			RenverelErrorCode.RenverelCheck(conn, conn.Rollback(id));
		}

		public void Dispose()
		{
			// Rolls back only while this is still the connection's current transaction, so
			// disposing after Commit or Rollback does nothing.
			if (connection.Transaction == this) Rollback();
		}
	}
}
