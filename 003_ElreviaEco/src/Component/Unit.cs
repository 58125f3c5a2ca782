using Elrevia.Delphi;
using Elrevia.Eco;
using Elrevia.Vcl;
using System.ComponentModel;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Classes;
using System.Resources;
using Elrevia.Vcl.Graphics;
using Elrevia.Eco.Util;
using Elrevia.Vcl.ExtCtrls;
using System.Runtime.CompilerServices;
namespace Elrevia.Eco.Component{
  /// <summary>
  /// Start-up for the component module. It depends only on the system module.
  /// </summary>
  public class Unit {
    static Unit() {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      InitializeUnit();
    }

    public static void InitializeUnit() {
    }
  }
}
