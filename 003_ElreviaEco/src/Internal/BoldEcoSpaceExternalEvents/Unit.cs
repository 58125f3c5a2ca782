using Elrevia.Delphi;
using Elrevia.Eco;
using Elrevia.Vcl;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Internal;
using Elrevia.Vcl.Classes;
using Elrevia.Eco.Handles;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
namespace Elrevia.Eco.Internal.BoldEcoSpaceExternalEvents{
  /// <summary>
  /// Static holder for this module's start-up; it holds no data and exists so other modules can
  /// force its initialisation through its type handle.
  /// </summary>
  public class Unit {
    static Unit() {
      // Runs each listed module's static constructor first, in this order. The runtime runs a
      // static constructor at most once, so listing a module that has already started costs
      // nothing.
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldId.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultId.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCommonConst.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
      // Called only after every dependency above has been initialised, so start-up work added here
      // may rely on them.
      InitializeUnit();
    }

    public static void InitializeUnit() {
    }
  }
}
