/*
 * The static constructor of this unit class runs each dependency unit's static constructor in the
 * listed order, then calls an empty init hook. Because RunClassConstructor runs an initializer
 * only once per type, listing units that other units also initialise does no repeated work.
 */
using System.Runtime.CompilerServices;

namespace Elrevia.Vcl.IBQuery
{
  public class Unit
  {
    /// <summary>
    /// Runs on first use of this type, so dependencies are ready before any member of it is used.
    /// </summary>
    static Unit()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBHeader.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IB.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBDatabase.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBCustomDataSet.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBSQL.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Contnrs.Unit).TypeHandle);
      InitQuery();
    }
    
    /// <summary>
    /// Has an empty body and is reached only after all nine dependencies are initialised.
    /// </summary>
    public static void InitQuery()
    {
    }
  }
}
