/*
 * Static constructor calls Initialization, whose body is empty.
 */
using Elrevia.Delphi;

namespace Elrevia.Eco.Internal.BoldSqlQueryGenerator
{
  public class Unit
  {
    static Unit()
    {
      Initialization();
    }
    public static void Initialization()
    {
    }
  }
}
