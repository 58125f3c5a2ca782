/*
 * Defines a class with no state whose only method, Initialize, is empty. The class pulls in many
 * data access, ADO.NET, SQL Server and persistence namespaces, but its body refers to none of
 * their types. The static constructor calls Initialize when the class is first touched, and since
 * nothing happens there, loading the class or calling Initialize changes nothing.
 */
using System.Data.Common;
using System.Windows.Forms;
using Elrevia.Vcl;
using Elrevia.Eco;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.MoldModelProvider;
using Elrevia.Eco.Internal;
using Elrevia.Eco.Internal.BoldDBConst;
using Elrevia.Eco.Internal.BoldDefaultStreamNames;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldTaggedValueSupport;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldUpdatePrecondition;
using Elrevia.Eco.Internal.BoldCondition;
using Elrevia.Eco.Internal.BoldPMConsts;
using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Internal.BoldPSParams;
using Elrevia.Eco.Internal.BoldPSDescriptions;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldPersistenceHandle;
using Elrevia.Eco.Internal.BoldPersistenceController;
using Elrevia.Eco.Internal.BoldUtils;
using Elrevia.Eco.Internal.PersistenceConst;
using Elrevia.Eco.CoreResMgr;
using Elrevia.Eco.Persistence.Internal.SqlServerInterfaces;
using Elrevia.Eco.Persistence.Internal.SqlServerAdapter;
using Elrevia.Eco.Persistence.Internal.AbstractPersistenceHandleDB;
using Elrevia.Eco.Internal.BoldAbstractDatabaseAdapter;
using Elrevia.Eco.Persistence.Internal.RenverelInterfaces;
using Elrevia.Eco.Internal.BoldPMDefs;
using Elrevia.Eco.Persistence.Internal.ADONETInterfaces;
using Elrevia.Eco.Internal.BoldPSParamsSQL;
using Elrevia.Eco.Internal.BoldPMappersSQL;
using Elrevia.Eco.Internal.BoldPSDescriptionsSQL;
using Elrevia.Eco.Internal.BoldPMappersDefault;
using Elrevia.Eco.Internal.BoldPMapperLists;
using Elrevia.Vcl.SysUtils;
using Elrevia.Eco.Logging;
using Elrevia.Eco.Persistence.Internal;

namespace Elrevia.Eco.Persistence.Internal.AbstractPersistenceHandleDB
{
  /// <summary>
  /// Static-only use: no fields or instance members are declared, so creating an instance gives an
  /// empty object.
  /// </summary>
  public class Unit
  {
    /// <summary>
    /// Runs once per application domain, before the first access to a static member.
    /// </summary>
    static Unit()
    {
      Initialize();
    }

    /// <summary>
    /// Empty, so callers need no particular call order.
    /// </summary>
    public static void Initialize()
    {
    }
  }
}
