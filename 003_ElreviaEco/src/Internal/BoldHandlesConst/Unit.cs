/*
 * Declares two resource-key strings, each written as the namespace, a colon and the constant's own
 * name, then forces the system unit's class constructor to run before its own empty hook.
 */
namespace Elrevia.Eco.Internal.BoldHandlesConst {
  using System.Runtime.CompilerServices;
  using Elrevia.Delphi;
  using Elrevia.Delphi.System;
  public class Unit {
    [TResourceKeyString]
    public const string sNotAllowedOnActiveSystem = "Elrevia.Eco.Internal.BoldHandlesConst:sNotAllowedOnActiveSystem";
    [TResourceKeyString]
    public const string sInitializationError = "Elrevia.Eco.Internal.BoldHandlesConst:sInitializationError";
    static Unit() {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      _InitializationCode();
    }

    public static void _InitializationCode() {
    }
  }
}
