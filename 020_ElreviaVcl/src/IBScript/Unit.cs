/*
 * Forces the static constructors of twelve dependency units to run in the listed order, then calls
 * an empty init hook. Each RunClassConstructor call is a no-op for a type whose initializer has
 * already run, so the order matters only for units not yet initialised.
 */
using System.Runtime.CompilerServices;

namespace Elrevia.Vcl.IBScript
{
  public class Unit
  {
    /// <summary>
    /// Db is listed last, so it is initialised after IBCustomDataSet unless something earlier has
    /// already triggered it.
    /// </summary>
    static Unit()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBDatabase.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBCustomDataSet.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBSQL.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBDatabaseInfo.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IB.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBXConst.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
      InitScript();
    }
    
    /// <summary>
    /// Has an empty body and is called once, from the static constructor, after every dependency.
    /// </summary>
    public static void InitScript()
    {
    }
  }
}
