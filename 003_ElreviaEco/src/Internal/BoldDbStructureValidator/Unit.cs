/*
 * Ties this namespace's initialization to twenty other units: the static constructor forces each
 * of their class constructors to run in the listed order and then calls an empty hook. The class
 * has no fields or other members, so the order of those calls is the whole of its behavior.
 */
namespace Elrevia.Eco.Internal.BoldDbStructureValidator {
  using System.Runtime.CompilerServices;
  using Elrevia.Delphi;
  using Elrevia.Eco.Internal.BoldDbValidator;
  using Elrevia.Eco.Internal.BoldPSDescriptionsSQL;
  using Elrevia.Eco.Internal.BoldDBInterfaces;
  using SysUtils = Elrevia.Vcl.SysUtils;
  using Elrevia.Eco.Internal.BoldPortTemp;
  using Elrevia.Eco.Internal.BoldEnvironment;
  using Elrevia.Eco.Internal.BoldLogHandler;
  using Elrevia.Eco.Internal.BoldDefs;
  using Elrevia.Eco.Internal.BoldPMDefs;
  using Elrevia.Eco.Internal.BoldSQLMappingInfo;
  using Elrevia.Eco.Internal.BoldPMappersDefault;
  using Elrevia.Eco.Internal.BoldPMappersSQL;
  using Elrevia.Eco.Internal.BoldPMappers;
  using Elrevia.Eco.Internal.BoldUtils;
  using Elrevia.Eco.Internal.BoldPMConsts;
  using Elrevia.Eco.Persistence.Internal.AbstractPersistenceHandleDB;
  using Elrevia.Eco.Internal.BoldPersistenceControllerDefault;
  using Elrevia.Eco.Internal.BoldIndexableList;
  using Elrevia.Eco.Internal.BoldPersistenceHandle;
  public class Unit {
    /// <summary>
    /// Runs once per application domain, on first access to this class; an exception from any
    /// listed constructor surfaces here and the remaining calls are not made.
    /// </summary>
    static Unit() {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDbValidator.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPSDescriptionsSQL.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDBInterfaces.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPortTemp.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldEnvironment.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldLogHandler.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMDefs.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSQLMappingInfo.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMappersDefault.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMappersSQL.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMappers.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit).TypeHandle);
      // The abstract DB persistence handle unit sits under Elrevia.Eco.Persistence.Internal,
      // outside the Elrevia.Eco.Internal tree that most entries here use.
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Persistence.Internal.AbstractPersistenceHandleDB.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPersistenceControllerDefault.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
      // BoldPersistenceHandle comes last, so it is initialized after the persistence controller
      // and indexable list units above it, unless one of those already pulled it in.
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPersistenceHandle.Unit).TypeHandle);
      // An empty hook; code placed in it runs only after the twenty calls above return.
      _InitializationCode();
    }

    public static void _InitializationCode() {
    }
  }
}
