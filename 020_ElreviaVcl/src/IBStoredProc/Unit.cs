/*
 * Ensures that eleven dependency units have run their static constructors, in the listed order,
 * before calling an empty init hook. RunClassConstructor skips any type that is already
 * initialised, so shared dependencies run only once.
 */
using System.Runtime.CompilerServices;

namespace Elrevia.Vcl.IBStoredProc
{
  public class Unit
  {
    /// <summary>
    /// The order puts the core units before the dataset and SQL units that come later in the list.
    /// </summary>
    static Unit()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IB.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBDatabase.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBCustomDataSet.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBHeader.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBSQL.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBIntf.Unit).TypeHandle);
      InitStoredProc();
    }
    
    /// <summary>
    /// Has an empty body and runs after every listed dependency is initialised.
    /// </summary>
    public static void InitStoredProc()
    {
    }
  }
}
