using Elrevia.Delphi;
using Elrevia.Eco;
using Elrevia.Vcl;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Internal;
using Elrevia.Vcl.Classes;
using Elrevia.Eco.Handles;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
namespace Elrevia.Eco.Internal.BoldRegionDefinitionParser{
  /// <summary>
  /// Start-up for the region definition parser module. It depends on both the framework's core
  /// modules and the VCL class and SysUtils modules.
  /// </summary>
  public class Unit {
    static Unit() {
      // Order follows the list of modules this one uses. A cycle between static constructors would
      // let a module see another's statics before they are set, so no module listed here should in
      // turn require this one.
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemRT.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldRegionDefinitions.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldTaggedValueSupport.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
      // Runs once per application domain, after every module above has been initialised.
      InitializeUnit();
    }

    public static void InitializeUnit() {
    }
  }
}
