/*
 * Declares a class with one empty Initialize, which its static constructor calls once; running it
 * has no effect.
 */
using System.Data.SqlClient;
using Elrevia.Vcl;
using Elrevia.Eco;
using Elrevia.Eco.Persistence.Internal.SqlServerInterfaces;
using Elrevia.Eco.Internal.BoldDBConst;
using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldPMConsts;
using Elrevia.Eco.Internal.PersistenceConst;
using Elrevia.Eco.Internal.BoldDefs;

namespace Elrevia.Eco.Persistence.Internal.SqlServerAdapter
{
  public class Unit
  {
    static Unit()
    {
      Initialize();
    }

    public static void Initialize()
    {
    }
  }
}
