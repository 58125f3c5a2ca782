/*
 * Forces the class constructors of eleven units, among them AbstractModelValidator and the OCL
 * error unit, in the order written, then calls an empty hook. The class keeps no data of its own,
 * so that ordering is all it contributes.
 */
namespace Elrevia.Eco.ModelValidatorOcl {
  using System.Runtime.CompilerServices;
  using Elrevia.Delphi;
  using Elrevia.Eco.Internal.BoldMeta;
  using Elrevia.Eco.AbstractModelValidator;
  using SysUtils = Elrevia.Vcl.SysUtils;
  using Elrevia.Vcl.Classes;
  using Elrevia.Eco.Internal.BoldUtils;
  using Elrevia.Eco.Internal.BoldLogHandler;
  using Elrevia.Eco.Internal.BoldDefaultTaggedValues;
  using Elrevia.Eco.Internal.BoldOclError;
  using Elrevia.Eco.Internal.BoldMoldConsts;
  using Elrevia.Eco.Internal.BoldIndexableList;
  public class Unit {
    static Unit() {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldMeta.Unit).TypeHandle);
      // AbstractModelValidator's own constructor forces BoldMeta again, which is skipped, and
      // SysUtils, so the SysUtils request on the next line finds it already done.
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.AbstractModelValidator.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldLogHandler.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclError.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
      _InitializationCode();
    }

    public static void _InitializationCode() {
    }
  }
}
