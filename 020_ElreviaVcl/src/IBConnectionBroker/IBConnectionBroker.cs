/*
 * Declares a logging callback type and a unit class whose static constructor forces its dependency
 * units' static constructors to run in the listed order, then calls an empty init hook.
 * RunClassConstructor runs each type's initializer at most once, so dependencies shared with other
 * units are not initialised twice.
 */
using System.Runtime.CompilerServices;

namespace Elrevia.Vcl.IBConnectionBroker
{
  public delegate void TIBConnectionBrokerLogEvent(System.Object Sender, string LogMessage);
  public class Unit
  {
    static Unit()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBDatabase.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBHeader.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBXConst.Unit).TypeHandle);
      InitConnectionBroker();
    }
    
    /// <summary>
    /// Has an empty body and is called from the static constructor after every dependency has been
    /// initialised.
    /// </summary>
    public static void InitConnectionBroker()
    {
    }
  }
}
