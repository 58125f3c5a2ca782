/*
 * Forces eight dependency units to initialise in the listed order, then calls an empty init hook.
 * Listing IBQuery also runs that unit's own list of dependencies, such as IBSQL and Contnrs, on
 * the first call.
 */
using System.Runtime.CompilerServices;

namespace Elrevia.Vcl.IBUpdateSQL
{
  public class Unit
  {
    static Unit()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IB.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBCustomDataSet.Unit).TypeHandle);
      // This triggers IBQuery's static constructor, which in turn initialises its own dependencies
      // before this constructor continues.
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBQuery.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
      InitUpdateSql();
    }
    
    /// <summary>
    /// Has an empty body and is called once, after all listed dependencies.
    /// </summary>
    public static void InitUpdateSql()
    {
    }
  }
}
