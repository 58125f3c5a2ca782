using System.Data.SqlClient;
using Elrevia.Data.Provider;
using Elrevia.Eco.Internal.BoldPersistenceHandleDB;
using Elrevia.Eco.Persistence.Internal.RenverelAdapter;
using Elrevia.Eco.Persistence.Internal.SqlServerAdapter;

namespace Elrevia.Eco.Internal.DefaultImpl
{
	/// <summary>
	/// Where the persistence mapper components get the core's persistence handles and evolutor, through the
	/// interfaces they know them by. Written from those callers (007's mappers).
	/// </summary>
	public static class CoreGate
	{
		public static IPersistenceHandleFileImpl CreatePersistenceHandleFileXML() => new Elrevia.Eco.Internal.BoldPersistenceHandleFileXML.PersistenceHandleFileXML();
		public static IPersistenceHandleRenverelImpl CreatePersistenceHandleRenverel() => new PersistenceHandleRenverel();
		public static IPersistenceHandleSqlImpl CreatePersistenceHandleSqlServer() => new PersistenceHandleSqlServer();
		public static IDBEvolutor CreateDbEvolutor(IPersistenceHandleDbImpl PersistenceHandle) => new Elrevia.Eco.Internal.BoldDbEvolutor.TBoldDataBaseEvolutor(PersistenceHandle);
	}

	/// <summary>A database handle over a RenverelConnection, through the Renverel database adapter.</summary>
	public class PersistenceHandleRenverel : TBoldPersistenceHandleDB, IPersistenceHandleRenverelImpl
	{
		readonly DatabaseAdapterRenverel adapter = new DatabaseAdapterRenverel();

		public PersistenceHandleRenverel()
		{
			DatabaseAdapter = adapter;
		}

		public RenverelConnection Connection
		{
			get { return adapter.Connection; }
			set { adapter.Connection = value; }
		}
	}

	/// <summary>A database handle over an SqlConnection, through the SQL Server database adapter.</summary>
	public class PersistenceHandleSqlServer : TBoldPersistenceHandleDB, IPersistenceHandleSqlImpl
	{
		readonly DatabaseAdapterSqlServer adapter = new DatabaseAdapterSqlServer();

		public PersistenceHandleSqlServer()
		{
			DatabaseAdapter = adapter;
		}

		public SqlConnection Connection
		{
			get { return adapter.get_Connection(); }
			set { adapter.set_Connection(value); }
		}
	}
}
