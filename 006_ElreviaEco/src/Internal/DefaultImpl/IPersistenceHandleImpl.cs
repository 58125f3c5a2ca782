/*
 * Declares the persistence handle contracts, all built on a shared Active flag. The database
 * variant adds schema creation, an SQL configuration, clock log granularity and evolution support.
 * The SQL and Renverel variants extend it, each binding its own connection type. The file variant
 * instead carries a file name and a caching switch.
 */
using System.Data.SqlClient;
using System.Data.OleDb;
using Elrevia.Data.Provider;
using Elrevia.Eco.Persistence.Configuration;

namespace Elrevia.Eco.Internal.DefaultImpl
{
	public interface IPersistenceHandleImpl
	{
  	bool Active { get; set; }
	}
  
  public interface IPersistenceHandleSqlImpl : IPersistenceHandleDbImpl
  {
    SqlConnection Connection{ get; set; }
	}
  
  public interface IPersistenceHandleFileImpl : IPersistenceHandleImpl
  {
    string FileName { get; set; }
    bool CacheData { get; set; }
  }

  /// <summary>
  /// Elrevia Data Provider handle bound to a RenverelConnection.
  /// </summary>
  public interface IPersistenceHandleRenverelImpl : IPersistenceHandleDbImpl
  {
    RenverelConnection Connection { get; set; }
  }

	public interface IPersistenceHandleDbImpl : IPersistenceHandleImpl
  {
    void CreateDataBaseSchema();
    /// <summary>
    /// Create the database schema.
    /// </summary>
    /// <param name="ignoreUnknownTables"></param>
    void CreateDataBaseSchema(bool ignoreUnknownTables);
    /// <summary>
    /// Getter only, so callers adjust the returned configuration object in place rather than
    /// replacing it.
    /// </summary>
    SqlDatabaseConfig SqlDatabaseConfig { get;}
    string ClockLogGranularity { get; set; }
    bool EvolutionSupport {get;set;}
	}
}
