/*
 * Forces a fixed list of unit classes to initialize in the order written on first use, then calls
 * an empty hook; the class keeps no state. The persistence-handle and controller units are
 * triggered first, then the id, model, condition, value and constant units.
 * BoldPersistenceHandleFileXML triggers this class, so all of these are ready before that class's
 * later lines run.
 */
using Elrevia.Delphi;
using Elrevia.Eco;
using Elrevia.Vcl;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Internal;
using Elrevia.Vcl.Classes;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
namespace Elrevia.Eco.Internal.BoldPersistenceHandleFile{
  public class Unit {
    static Unit() {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      // The persistence-handle unit is initialized before the controller and every other unit
      // below, so it is already set up when they start.
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPersistenceHandle.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPersistenceController.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldId.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.MoldModelProvider.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldMeta.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUpdatePrecondition.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSQLCondition.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldFreeStandingValues.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueSpaceInterfaces.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.CoreResMgr.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDBConst.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCondition.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldEnvironment.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueInterfaces.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultId.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
      // Called after all nineteen listed units; the body is empty.
      InitializeUnit();
    }

    public static void InitializeUnit() {
    }
  }
}
