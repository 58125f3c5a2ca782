/*
 * Forces the Elrevia.Delphi.System unit class to initialize the first time this class is used,
 * then calls an initialization hook whose body is empty.
 */
using Elrevia.Delphi;
using Elrevia.Eco;
using Elrevia.Vcl;
using System.ComponentModel;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Classes;
using System.Resources;
using System.Runtime.CompilerServices;
namespace Elrevia.Eco.Component{
  public class Unit {
    static Unit() {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      InitializeUnit();
    }

    public static void InitializeUnit() {
    }
  }
}
