/*
 * Forces the class constructors of the system, BoldMeta, SysUtils and BoldMoldConsts units to run,
 * in that order, then calls its own empty hook; it keeps no state.
 */
namespace Elrevia.Eco.AbstractModelValidator {
  using System.Runtime.CompilerServices;
  using Elrevia.Delphi;
  using Elrevia.Eco.Internal.BoldMeta;
  using SysUtils = Elrevia.Vcl.SysUtils;
  using Elrevia.Eco.Internal.BoldMoldConsts;
  public class Unit {
    static Unit() {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldMeta.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit).TypeHandle);
      _InitializationCode();
    }

    public static void _InitializationCode() {
    }
  }
}
