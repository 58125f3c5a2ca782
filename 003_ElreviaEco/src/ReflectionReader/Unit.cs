/*
 * Forces the class constructors of the system, BoldMeta, default tagged values, UML types and VCL
 * classes units, in that order, then calls its own empty hook; the class defines nothing else.
 */
namespace Elrevia.Eco.ReflectionReader {
  using System.Runtime.CompilerServices;
  using Elrevia.Delphi;
  using Elrevia.Eco.Internal.BoldMeta;
  using Elrevia.Eco.Internal.BoldDefaultTaggedValues;
  using Elrevia.Eco.Internal.BoldUMLTypes;
  using Elrevia.Vcl.Classes;
  public class Unit {
    static Unit() {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldMeta.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUMLTypes.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      _InitializationCode();
    }

    public static void _InitializationCode() {
    }
  }
}
