using Elrevia.Delphi;
using Elrevia.Eco;
using Elrevia.Vcl;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Internal;
using Elrevia.Eco.Serializer;
using Elrevia.Vcl.Classes;
using Elrevia.Eco.Handles;
using Elrevia.Eco.Expressions;
using Elrevia.Eco.ObjectSpaceXml;
using Elrevia.Eco.MoldModel;
using Elrevia.Eco.Expressions.BuiltIns.BasicAtoms;
using Elrevia.Eco.BuiltInMolds.System;
using System.Windows.Forms;
using Elrevia.Eco.Util;
using Elrevia.Eco.Util.WeakCallbackHandler;
using Elrevia.Eco.AbstractApplication;
using Elrevia.Eco.AbstractApplicationStandard;
using Elrevia.Eco.Transactions;
using Elrevia.Eco.Traversal;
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
