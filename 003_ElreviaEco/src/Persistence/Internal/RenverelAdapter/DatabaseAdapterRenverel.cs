/*
 * Hands the persistence framework a database interface built over a RenverelConnection. The
 * Connection property must be set first; GetDataBaseInterface then creates a
 * RenverelConnectionAdapter on its first call and returns that same adapter on later calls.
 * ReleaseBoldDatabase drops the adapter, and only after that can Connection be changed again
 * without an exception.
 */
using System.ComponentModel;
using Elrevia.Eco.Internal;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldAbstractDatabaseAdapter;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Persistence.Internal.RenverelInterfaces;
using Elrevia.Data.Common;
using Elrevia.Data.Provider;

namespace Elrevia.Eco.Persistence.Internal.RenverelAdapter
{
  /// <summary>
  /// Database adapter that lazily wraps a RenverelConnection in a RenverelConnectionAdapter.
  /// </summary>
  public class DatabaseAdapterRenverel : AbstractDatabaseAdapter
  {
    public DatabaseAdapterRenverel()
    {
    }

    protected internal override void ReleaseBoldDatabase() => connectionAdapter = null;

    [BrowsableAttribute(true)]
    public RenverelConnection Connection
    {
      get => connection;
      set
      {
        if (connectionAdapter != null)
        {
          // The message is formatted with the concrete class name and the setter name as its
          // arguments.
          throw new System.Exception(Elrevia.Vcl.SysUtils.Unit.Format(ResourceString("Elrevia.Eco.Internal.PersistenceConst:sCannotChangeWhileAdapterActive"), new object[] { GetType().Name, "set_Connection" }));
        }
        connection = value;
      }
    }

    protected internal override IBoldDataBase GetDataBaseInterface()
    {
      // Without a connection there is nothing to wrap, so the call fails before any adapter is
      // created.
      if (connection == null) throw new EcoException(ResourceString("Elrevia.Eco.Internal.PersistenceConst:sNoConnectionSet"), new object[] { GetType().Name, "GetDataBaseInterface" }, default(afv));
      // The adapter is built with the SQLDatabaseConfig current at this first call and is then
      // reused until ReleaseBoldDatabase clears it.
      if (connectionAdapter == null) connectionAdapter = new RenverelConnectionAdapter(SQLDatabaseConfig, connection);
      return (IBoldDataBase)(object)connectionAdapter;
    }

    private static string ResourceString(string key)
    {
      System.Type unitType = typeof(Elrevia.Eco.Internal.PersistenceConst.Unit);
      // A new ResourceManager is made on every lookup, using the namespace of
      // PersistenceConst.Unit as its base name; GetString returns null for an unknown key.
      return new System.Resources.ResourceManager(unitType.Namespace, unitType.Assembly).GetString(key);
    }

    internal RenverelConnectionAdapter connectionAdapter;
    internal RenverelConnection connection;
  }
}
